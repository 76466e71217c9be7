/*
 * Checks that XmlMiniGameConfigurationReader turns a minigame XML into a configuration with its
 * name, template parameters and rounds. The scene round sets alignment, return flags, dimming and
 * a button set component. The popup round sets only jump and final round. Each round's asserted
 * defaults cover what it leaves out.
 */
using System.IO;
using System.Text;
using MinigameEngine.Core.Configuration;
using MinigameEngine.Infrastructure.Enums;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class CoreMiniGameConfigurationTests
    {
        private const string Config =
            "<MiniGame name='wheel'>" +
            "<Templates><Parameters><Parameter name='bet' value='1'/></Parameters></Templates>" +
            "<Rounds>" +
            "<Round name='pick' type='scene' scene='pick.scene' sceneAlign='Both' return='TotalWin, Picks' dimPercent='0.5'>" +
            "<Components><Component type='ButtonSet' sendValue='count' name='chests'><Template value='chest{0}' count='3'/></Component></Components>" +
            "</Round>" +
            "<Round name='win' type='Popup' jump='false' isFinalRound='true'/>" +
            "</Rounds></MiniGame>";

        [Fact]
        public void TheReaderBuildsEachRoundWithItsComponentsAndTheDefaultsOfWhatItOmits()
        {
            // The reader takes a stream, so the XML string is encoded to UTF-8 bytes first.
            var config = new XmlMiniGameConfigurationReader(new MemoryStream(Encoding.UTF8.GetBytes(Config))).Read();

            Assert.Equal("wheel", config.Name);
            Assert.NotNull(config.TemplateConfiguration.TemplateParameters);
            Assert.Null(config.TemplateConfiguration.TemplateExecution);
            var pick = config.Rounds[0];
            // The type is written as lowercase "scene" and still maps to RoundType.Scene.
            Assert.Equal(RoundType.Scene, pick.Type);
            // The pick round sets no jump attribute, so Jump defaults to true.
            Assert.True(pick.Jump);
            // The comma-separated return list becomes a combination of flags.
            Assert.Equal(RoundReturn.TotalWin | RoundReturn.Picks, pick.Returns);
            Assert.Equal(0.5, pick.DimPercent);
            Assert.False(pick.IsFinalRound);
            var chests = Assert.Single(pick.Components);
            Assert.Equal(SendType.Count, chests.SendValue);
            // No behaviour attribute is given, so the component gets Static.
            Assert.Equal(BehaviourType.Static, chests.Behaviour);
            Assert.Equal(3, chests.Template.Count);
            var win = config.Rounds[1];
            Assert.Equal(RoundType.Popup, win.Type);
            Assert.False(win.Jump);
            Assert.True(win.IsFinalRound);
            // The win round gives no sceneAlign, so it gets None.
            Assert.Equal(SceneAlign.None, win.SceneAlign);
        }
    }
}
