/*
 * Player view for the HUD; its Awake only runs the base Awake.
 */
using UnityEngine;

public class PlayerHUDView : PlayerViewBase {
    public override void Awake() {
        base.Awake();
    }
}
