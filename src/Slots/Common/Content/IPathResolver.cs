namespace Slots.Common.Content
{
    /// <summary>
    /// Where the platform's content lives.
    /// </summary>
    public interface IPathResolver
    {
        /// <summary>The font files the text falls back to, in order.</summary>
        string[] Fonts { get; }
    }
}
