/*
 * Holds a scope string that callers pass along with each message.
 */
namespace Nucleus.Logging {
    public class LogContext {
        public readonly string Scope;        

        public LogContext(string scope) {
            this.Scope = scope;
        }
    }
}
