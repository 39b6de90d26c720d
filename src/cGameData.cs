/*
 * Holds global gameplay tuning as an editor-created asset, covering player movement, obstacle
 * speeds, robber behaviour, swipe input, scoring and notification spacing, with defaults set in
 * the field initialisers and no logic of its own.
 */
using UnityEngine;
using System;


[Serializable]
[CreateAssetMenu(fileName = "GameData", menuName = "Scriptable Objects/Game Data")]
public class cGameData : ScriptableObject, IRemoteAsset
{
	#region VARIABLES


	[Header("Player")]
	public float m_DistancePerYard = 4.5f;
	public float m_CharacterSpeed = 10.0f;
	public float m_IncreaseSpeedBy = 0.5f;
	public float m_LaneChangeSpeed = 7.0f;
	public float m_DistanceToRun = 45f;

	[Header("Obstacles")]
	[MinMaxRange(0, 10, 0.5f)]
	public RangedFloat m_HenchmenSpeed = new RangedFloat(2.5f, 7.5f);
	[MinMaxRange(0, 10, 0.5f)]
	public RangedFloat m_OfficerSpeed = new RangedFloat(2.0f, 4.0f);
	public float m_DistancePerDifficultyStage = 45f;
	public float m_PointsPickupKillTime = 5f;

	[Header("Robber")]
	public float m_RobberDistance = 10f;
	public float m_ThinkTime = 0.5f;
	[Range(0,100)]
	public int m_AvoidanceJumpChance;
	[Range(0,100)]
	public int m_ThinkMoveChance;

	[Header("Input")]
	public float m_MinimumSwipeLength = 10.0f;

	[Header("Scoring")]
	public float m_PointsPerRobberCaught = 10.0f;
	public float m_PointsPerPickupGot = 1f;

	[Header("Notifications")]
	public int[] m_GiftsBetweenNotificationRequests;


	public float m_PointsPerYard = 1f;

	public bool m_DropRewardsBetweenLanes = true;
	#endregion

	#region PROPERTIES
	#endregion

	#region FUNCTIONS
	#endregion
}
