/*
 * Checks how the slot config managers load JSON files from a game{id}_common/slot folder relative
 * to the working directory. The single-engine manager reads gameConfig.json and
 * customGameConfig.json into typed configs. The multi-engine manager follows the references list
 * in gameConfig and returns one config per referenced file, in order, and a missing gameConfig
 * throws. Each test instance picks a random sub-game id for its own folder, and Dispose deletes
 * that folder.
 */
using System;
using System.IO;
using Monosyne;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Common.Infra;
using Xunit;

namespace BrivaRix.Tests.Config
{
    public class SlotConfigManagerTests : IDisposable
    {
        /// <summary>
        /// Random.Next(9999) gives 0 to 9998, so ids range from 90000 to 99998.
        /// </summary>
        private readonly int _subGameId = 90000 + new Random().Next(9999);
        private string Package => $"game{_subGameId}_common";

        private void Write(string path, string json)
        {
            var file = Path.Combine(Package, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json);
        }

        public void Dispose()
        {
            if (Directory.Exists(Package))
                Directory.Delete(Package, true);
        }

        [Fact]
        public void SingleEngineMachineLoadsItsGameAndCustomConfig()
        {
            // The mapper sends the RegularFreespins state to the key free, whose spin config sets
            // spinSpeed 25, apart from the regular speed of 40.
            Write("slot/gameConfig.json", "{\"staticConfig\":{\"reelsHeight\":[3,3,3]},\"regularSpinConfig\":{\"spinSpeed\":40}," +
                                         "\"mapper\":{\"RegularFreespins\":\"free\"},\"spinConfigs\":{\"free\":{\"spinSpeed\":25}}}");
            Write("slot/customGameConfig.json", "{\"regularEngineIndex\":2,\"afterAnimationDelay\":300}");
            var manager = new SingleEngineConfigManager(new Game());

            var config = manager.GetConfig(new Game(), _subGameId);
            var custom = manager.LoadCustomConfig<Slot199Config>(_subGameId);

            Assert.Equal(new[] { 3, 3, 3 }, config.StaticConfig.ReelsHeight);
            Assert.Equal(40, config.RegularSpinConfig.SpinSpeed);
            Assert.Equal(25, config.SpinConfigs[config.Mapper[SlotState.RegularFreespins]].SpinSpeed);
            Assert.Equal(2, custom.RegularEngineIndex);
            Assert.Equal(300, custom.AfterAnimationDelay);
        }

        [Fact]
        public void MultiEngineConfigsComeFromReferencedFilesInOrder()
        {
            Write("slot/gameConfig.json", "{\"references\":[\"top.json\",\"bottom.json\"]}");
            Write("slot/top.json", "{\"regularSpinConfig\":{\"spinSpeed\":10}}");
            Write("slot/bottom.json", "{\"regularSpinConfig\":{\"spinSpeed\":20,\"noWinDelay\":5}}");

            var configs = new MultiEngineConfigManager().GetMultiConfigs(new Game(), _subGameId);

            Assert.Equal(new[] { 10, 20 }, new[] { configs[0].RegularSpinConfig.SpinSpeed, configs[1].RegularSpinConfig.SpinSpeed });
            // A field missing from a referenced file stays 0; the noWinDelay in bottom.json does
            // not carry into top's config.
            Assert.Equal(0, configs[0].RegularSpinConfig.NoWinDelay);
        }

        [Fact]
        public void MissingGameConfigFailsToLoad()
        {
            Assert.Throws<SlotConfigLoadingExeption>(() => new SingleEngineConfigManager(new Game()).GetConfig(new Game(), _subGameId));
        }
    }
}
