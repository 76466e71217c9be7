/*
 * Turns a spin response into the wheel fields that the component and wheel manager read. Restore
 * uses the start-game response and Update uses the current one, and both call UpdateData, which
 * overwrites the state each time. A response without the divine wheel feature clears the feature
 * flags and the prize fields.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelDataProvider : ISlot263WheelDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly IStartGameResponseProvider _start;
        private readonly Slot263Config _config;

        public int PrizeId { get; private set; }
        public int PrizeValue { get; private set; }
        public bool IsFeatureActive { get; private set; }
        public PrizeType PrizeType { get; private set; }
        public int OuterWheelSectorId { get; private set; }
        public bool IsOnMultiplierMode { get; private set; }
        public int InnerWheelSectorId { get; private set; }
        public bool NeedToRotateOuterWheel { get; private set; }
        public bool NeedToRotateInnerWheel { get; private set; }

        //частный случай, акууратно с новыми механиками
        private bool IsOnFreeSpins => _response.Current.FreeSpins.Count > 0 && !_response.Current.FreeSpins.IsBegin;

        public Slot263WheelDataProvider(IResponseProvider<SpinResponse> response, IStartGameResponseProvider start, Slot263Config config)
        {
            _response = response;
            _config = config;
            _start = start;
        }

        public void Restore()
        {                        
            UpdateData(_start.Response.SpinResponse);
        }

        public void Update()
        {
            UpdateData(_response.Current);
        }

        private void UpdateData(SpinResponse response)
        {
            // Reset on every update, so it stays 0 unless a non-jackpot prize finds a matching
            // inner sector.
            InnerWheelSectorId = 0;
            IsOnMultiplierMode = response.freeSpinModeId == 0;

            var feature = response.GetDivineWheelFeature();            
            if (feature != null)
            {
                IsFeatureActive = true;
                PrizeValue = (int)feature.Value;
                OuterWheelSectorId = feature.PrizeId;
                // The feature's PrizeId indexes the outer sectors, and that sector's Value keys
                // PrizeIds: if PrizeId is 3 and sector 3 has Value 5, PrizeType is PrizeIds[5].
                PrizeId = _config.OuterWheelConfig.SectorPrizes[feature.PrizeId].Value;
                PrizeType = _config.PrizeIds[PrizeId];
                // The outer wheel spins only outside free spins as this class defines them, so the
                // IsBegin spin still spins it.
                NeedToRotateOuterWheel = !IsOnFreeSpins;
                NeedToRotateInnerWheel = PrizeType != PrizeType.Jackpot;
                if (NeedToRotateInnerWheel)
                {
                    // The first inner sector whose Value equals PrizeValue, or 0 when none
                    // matches.
                    InnerWheelSectorId = _config.InnerWheelConfig.SectorPrizes.FirstOrDefault(x => x.Value == PrizeValue)?.Id ?? 0;
                }
            }
            else
            {
                PrizeValue = 0;
                IsFeatureActive = false;
                // -1 marks no outer sector. PrizeId keeps its last value in this branch.
                OuterWheelSectorId = -1;
                NeedToRotateOuterWheel = false;
                NeedToRotateInnerWheel = false;
                PrizeType = PrizeType.Undefined;
            }
        }
    }
}
