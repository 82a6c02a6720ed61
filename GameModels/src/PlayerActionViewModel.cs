/*
 * Empty class with no members, fields or behavior.
 */
using NetworkApi.DataObjects;

public class PlayerActionViewModel
{  
}
