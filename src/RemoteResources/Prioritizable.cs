/*
 * Pairs an id with an integer priority. ToString shows both fields.
 */
namespace RemoteResources
{
    public class Prioritizable<T>
    {
        public T Id;
        public int Priority;

        public override string ToString()
        {
            return $"{nameof(Id)} = {Id}, {nameof(Priority)} = {Priority}";
        }
    }
}
