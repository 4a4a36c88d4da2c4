namespace jalvoLia
{
    /// <summary>
    /// Layer keys of UIViewManager: Game is its lowest UI layer, Player the sprite layer that balls and
    /// coins share.
    /// </summary>
    public enum UILayerType
    {
        Game = UIViewManager.LAYER_LONG,
        Player = UIViewManager.LAYER_SPRITE
    }
}
