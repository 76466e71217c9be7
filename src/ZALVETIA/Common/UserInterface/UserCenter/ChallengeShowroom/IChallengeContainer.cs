/*
 * Declares IContainerRoot, a disposable holder of a root node, and IChallengeContainer, which adds
 * show and hide calls.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom
{
    public interface IChallengeContainer : IContainerRoot, IDisposable
    {
        void ChallengeContainer_Show();
        void ChallengeContainer_Hide();
    }

    public interface IContainerRoot : IDisposable
    {
        AbstractNode Root { get; }
    }
}
