// Stand-in for the XLog logging library: where formatted lines go.
namespace XLog.Targets
{
    public abstract class Target
    {
        protected Target(Formatters.IFormatter formatter)
        {
            Formatter = formatter;
        }

        protected Formatters.IFormatter Formatter { get; }

        public abstract void Write(Entry entry);

        public virtual void Flush()
        {
        }
    }
}
