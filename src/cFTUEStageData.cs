/*
 * Holds the settings for one tutorial step as an editor-created asset: timings, which buttons and
 * input stay enabled, text, pause and resume flags, screen and finger animation choices, and the
 * obstacle and lane involved. cFTUEData keeps arrays of these per tutorial type and tests
 * conditional stages by asset reference in a set.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;


[System.Serializable]
[CreateAssetMenu(fileName = "FTUEStageData", menuName = "Scriptable Objects/FTUE Stage Data")]
public class cFTUEStageData : ScriptableObject, IRemoteAsset
{
	#region ENUMERATORS


	/// <summary>
	/// NONE sits at -1 outside the counted range, so COUNT equals the number of real values, here
	/// 5.
	/// </summary>
	public enum eFingerAnim
	{
		NONE = -1, 
		SWIPE_RIGHT = 0, 
		SWIPE_LEFT, 
		TAP, 
		BINS, 
		INVERSE, 
		COUNT
	};

	public enum eScreenState
	{
		NONE = -1, 
		TRANSITION_IN = 0, 
		TRANSITION_OUT, 
		UPDATE, 
		COUNT
	};

	public enum eScreenType
	{
		NONE = -1, 
		BOTTOM = 0, 
		TOP, 
		BAR, 
		COUNT
	};

	#endregion

	#region VARIABLES


	[Header("Timings")]
	public float m_PreStartWaitTime;
	public float m_PostEndWaitTime;

	[Header("Tutorial Screen")]
	public List<cButton.eButton> m_EnabledButtons;
	[TermsPopup]
	public string m_BodyText;
	public bool m_TapToContinue;
	public bool m_EnabledButtonsBlockInput = true;
	public bool m_EnableRightInput = true;
	public bool m_EnableLeftInput = true;
	public bool m_Background;

	[Header("Gameplay")]
	public bool m_InputProgressStage;
	public bool m_ResumeGameOnStart;
	public bool m_PauseGameOnStart;
	public bool m_ResumeGameOnEnd;
	public bool m_PauseGameOnEnd;

	[Header("Identity Parade")]
	public bool m_DisableTimer;
	public float m_Distance;

	[Header("Conditional")]
	public bool m_Progress;

	public eScreenState m_ScreenStateOnStart = eScreenState.NONE;
	public eScreenState m_ScreenStateOnEnd = eScreenState.NONE;
	public eScreenType m_ScreenType = eScreenType.NONE;
	public eFingerAnim m_FingerAnim = eFingerAnim.NONE;

	[Header("Data")]
	public eObstacle m_Obstacle = eObstacle.NOT_SET;
	public eLane m_Lane = eLane.MID;

	#endregion

	#region FUNCTIONS
	#endregion
}
