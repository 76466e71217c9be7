/*
 * Groups landing animators into one slot component and puts an AfterStopDelayComponent, built from
 * the same animators, ahead of them. Run starts each inner runner component in turn and waits for
 * one to finish before starting the next, holding the caller's awaiter until all are done.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  public class CompositeLandingAnimatorComponent : CompositeSlotComponent, IRunnerComponent
  {
    public CompositeLandingAnimatorComponent(IList<ILandingAnimator> landingAnimators) :
        base(landingAnimators.Cast<ISlotComponent>().ToList())
    {
      var delayComponent = new AfterStopDelayComponent(landingAnimators);
      // Inserting at index 0 makes the delay component the first child that Run starts.
      InnerComponents.Insert(0, delayComponent);
    }

    public async void Run(Awaiter<bool> awaiter)
    {
      awaiter.AddRef();

      foreach (var component in InnerComponents)
        if (component is IRunnerComponent comp)
        {
          var innerAwaiter = new Awaiter<bool>(false);
          // The extra reference keeps the inner task open while the child runs; after Release, the
          // await completes only once the child has dropped any references it took.
          innerAwaiter.AddRef();
          comp.Run(innerAwaiter);
          innerAwaiter.Release();
          await innerAwaiter.Task;
        }

      awaiter.Release();
    }
  }
}
