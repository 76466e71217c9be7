namespace ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages
{
    /// <summary>
    /// Display state of a card background slot.
    /// </summary>
    public enum ItemBackgroundStates
    {
        //Collected
        Collected,
        //NotCollected
        NotCollected,
        //Placeholder for card
        Hidden
    }
}
