/*
 * Empty class with no members, fields or behavior.
 */
using UnityEngine;
using GameModels.Users;


public class OpenTradeViewModel 
{

}
