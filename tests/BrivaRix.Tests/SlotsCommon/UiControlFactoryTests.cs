/*
 * Exercises UiControlFactory and the scene resource attributes. A control type is built on the
 * scene object its attribute names, and its node properties are looked up inside that scene.
 * Cancellation and disposal reach that scene. Dynamic paths fill their braced placeholders from
 * the given values.
 */
using System.Threading;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Xunit;
using ZALVETIA.Common.UserInterface.Popups;

namespace BrivaRix.Tests.SlotsCommon
{
    public class UiControlFactoryTests
    {
        [Fact]
        public void CreatesControlOnItsSceneAndLooksUpItsNodes()
        {
            var factory = new UiControlFactory(new Game());

            var control = factory.CreateAndInitialize<WhySliderUiControl>();

            // The id comes from the attribute on WhySliderUiControl, and the control is expected
            // to be the parent of its own scene object, so disposal and lookups go through it.
            Assert.Equal("Popups/sceneWhySlider.object", control.SceneObject.Id);
            Assert.Same(control, control.SceneObject.Parent);
            // RootSlider is found by its id in the loaded scene, not created by the test.
            Assert.Equal("WhySlider", control.RootSlider.Id);
        }

        [SceneResource("Base.object")]
        public class BaseControl : UiControl { public BaseControl(ControlNode root) : base(root) { } }

        /// <summary>
        /// OwnControl carries its own attribute over the one inherited from BaseControl, and the
        /// test below expects the nearer attribute to decide the scene.
        /// </summary>
        [DynamicSceneResource("Own.object")]
        public class OwnControl : BaseControl { public OwnControl(ControlNode root) : base(root) { } }

        [Fact]
        public void SubclassWithItsOwnAttributeIsMadeFromItsOwnScene()
        {
            var control = new UiControlFactory(new Game()).Create<OwnControl>();

            Assert.Equal("Own.object", control.SceneObject.Id);
        }

        [Fact]
        public async System.Threading.Tasks.Task CancelledCreationThrows()
        {
            var factory = new UiControlFactory(new Game());

            // The token is made already cancelled, so the async creation must throw instead of
            // returning a control.
            await Assert.ThrowsAnyAsync<System.OperationCanceledException>(() =>
                factory.CreateAndInitializeAsync<WhySliderUiControl>(new CancellationToken(true)));
        }

        [Fact]
        public void DisposeDisposesTheScene()
        {
            var control = new UiControlFactory(new Game()).CreateAndInitialize<WhySliderUiControl>();

            control.Dispose();

            Assert.True(control.SceneObject.IsDisposed);
        }

        /// <summary>
        /// First case: with no values, {coin} keeps its own text and gives coin.object. Second
        /// case: gem fills the first placeholder and {Big}, with no value left, keeps Big, giving
        /// gemBig.object.
        /// </summary>
        [Theory]
        [InlineData(new object[0], "Pet/RewardIcons/{coin}.object", "Pet/RewardIcons/coin.object")]
        [InlineData(new object[] {"gem"}, "Pet/RewardIcons/{coin}{Big}.object", "Pet/RewardIcons/gemBig.object")]
        public void DynamicPathTakesValuesInOrderAndKeepsDefaults(object[] values, string path, string expected)
        {
            Assert.Equal(expected, new DynamicSceneResourceAttribute(path).GetPath(values));
        }

        [Fact]
        public void PlainPathIgnoresValues()
        {
            // A plain SceneResourceAttribute returns its path as written, braces included,
            // whatever values it is given.
            Assert.Equal("a{b}.object", new SceneResourceAttribute("a{b}.object").GetPath("c"));
        }
    }
}
