/*
 * Power-up view whose Bind and AmountChanged overrides only call the base versions.
 */
using UnityEngine;

public class PowerUpView : PowerUpViewBase {
    public override void Bind() {
        base.Bind();
    }

    public override void AmountChanged(int value) {
        base.AmountChanged(value);
    }
}
