/*
 * Registers the cash icons with a price read from the paytable. It then switches them between
 * active and inactive as feature-bet enable events arrive. Each icon id is mapped through
 * CashIconsMap to a paytable key.
 */
using System;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.CashIcons;
using TelmeRia.Slot.Components.FeatureBet;
using ReelsEngine;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot256.CashIcon;

public class Slot256CashIconComponent : CashIconsComponent<Slot256CashIconController>, IListener<FeatureBetEvents.Enable>
{
	private readonly IMappedPaytableCashIconsConfig _config;

	private readonly IEventAggregator _eventAggregator;

	public Slot256CashIconComponent(Slot256CashIconController cashIconsController, IMappedPaytableCashIconsConfig config, IEventAggregator eventAggregator)
		: base(cashIconsController, config.CashIconIds)
	{
		_config = config;
		_eventAggregator = eventAggregator;
	}

	protected override void InitializeCashIcon(int iconId, int iconIndex)
	{
		double price = 0.0;
		// The price stays 0 when the mapped key is not in the paytable. FirstOrDefault also yields
		// 0 when the entry has no prizes.
		if (PayTable.TryGetValue(_config.CashIconsMap[iconId], out var value))
		{
			price = value.Prizes.FirstOrDefault();
		}
		CashIconsController.RegisterIcon(base.MachineEnvironment.IconModel, iconId, price);
	}

	public override void Subscribe()
	{
		base.Subscribe();
		// The listener is added after the base subscription and removed before the base
		// unsubscription, so events only reach the controller while the base component is
		// subscribed.
		_eventAggregator.AddListener(this);
	}

	public override void Unsubscribe()
	{
		_eventAggregator.RemoveListener(this);
		base.Unsubscribe();
	}

	public void Handle(FeatureBetEvents.Enable message)
	{
		CashIconsController.EnableIcons(message.IsEnabled);
	}
}
