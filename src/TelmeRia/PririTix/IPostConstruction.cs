namespace TelmeRia.PririTix
{
   /// <summary>
   /// Can be used to initialize additional parameters in slot component,
   /// that should be set after construction by autofac
   /// </summary>
   public interface IPostConstruction
   {
      /// <summary>
      /// Called once after the container has built the component.
      /// </summary>
      void PostConstruction();
   }

   /// <summary>
   /// Can be used to initialize additional parameters in slot component,
   /// that should be set after construction by autofac
   /// </summary>
   public interface IPostConstructionWithParameter<in P>
   {
      /// <summary>
      /// Same as PostConstruction, with one parameter supplied by the caller.
      /// </summary>
      void PostConstruction(P param);
   }
}
