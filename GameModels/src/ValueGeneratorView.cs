/*
 * Concrete view type that adds nothing to ValueGenerator.
 */
using UnityEngine;

public class ValueGeneratorView : ValueGenerator
{
}
