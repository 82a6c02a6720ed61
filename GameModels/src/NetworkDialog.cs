/*
 * Popup with only PopupBase behavior; it adds no members.
 */
using UnityEngine;

public class NetworkDialog : PopupBase 
{

}
