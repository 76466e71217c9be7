namespace AutomationApi.Navigator.Mapping
{
    ///  <summary>
    ///         Maps source node to type (name of its type)
    /// </summary>
    /// <example>
    /// If source node is Monosyne.Rectangle, then its node type will be Rectangle.
    /// </example>
    /// <seealso cref="AutomationApi.API.ISceneDtoConverter" />

    internal class DirectNameMapping : ISceneTypeNameMapping
    {

        /// <summary>
        /// Uses the runtime type's simple name without namespace, so same-named types map alike.
        /// </summary>
        public string GetName(object source)
        {
            return source.GetType().Name;
        }
    }
}
