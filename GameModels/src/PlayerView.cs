/*
 * Concrete player view that adds nothing to PlayerViewBase.
 */
using UnityEngine;

public class PlayerView : PlayerViewBase {}
