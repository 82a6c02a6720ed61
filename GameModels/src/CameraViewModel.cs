/*
 * Empty class with no members, fields or behavior.
 */
using UnityEngine;

public class CameraViewModel {

}
