 /*
  * Pairs a value with a display name; ToString returns only the name, so lists bound to it show
  * the label.
  */
 namespace ZALVETIA.Common.UserInterface
{
    public class CheatParam<T>
    {
        public T Data;
        public string Name;

        public CheatParam(T data, string name)
        {
            Data = data;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
