/*
 * Concrete location view that adds nothing to LocationViewBase.
 */
using UnityEngine;

public class LocationView : LocationViewBase {}
