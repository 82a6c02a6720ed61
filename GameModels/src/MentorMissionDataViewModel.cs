/*
 * Empty class with no members, fields or behavior.
 */
using UnityEngine;
using NetworkApi.DataObjects;
using GameModels.Game;

public class MentorMissionDataViewModel {
}
