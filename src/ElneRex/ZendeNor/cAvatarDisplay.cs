/*
 * Shows one cSocialPlayer's avatar, name, score and rank in UI fields. ChangeSocialPlayer is the
 * main entry: it stores the player and either clears everything through ResetToDefault or runs the
 * Update methods in turn, and each of those does nothing unless both the player and its own target
 * field are set. Main.SocialPlayerManager.GetMe() is compared by reference to decide whether to
 * show m_MyName and which background variant to enable. The avatar sprite is built here from the
 * fetched texture and stays owned by this component until the next one replaces it.
 */
using ElneRex.ZendeNor;
using System;
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace ElneRex.ZendeNor
{
	// ----------------------------------
	// Helper class for displaying a small 
	// bit of profile data from a cSocialPlayer 
	// e.g- avatar, name, score, rank
	// ----------------------------------

	public class cAvatarDisplay : MonoBehaviour
	{
		/// <summary>
		/// Chooses which cSocialPlayer name getter UpdateName calls; the default is FIRST_NAME.
		/// </summary>
		public enum eNameType : int
		{
			FIRST_NAME,
			LAST_NAME,
			FULL_NAME,
		}

		// -------------------------------------
		private void Start()
		{
			SetCanvasGroup();
		}

		/// <summary>
		/// Fetches a CanvasGroup only when none is set, so one assigned in the inspector is kept.
		/// </summary>
		private void SetCanvasGroup()
		{
			if ( m_CanvasGroup == null )
			{
				m_CanvasGroup = GetComponent<CanvasGroup>();
			}
		}

		// ----------------------------------------
		public virtual void ResetToDefault()
		{
			// Clears the shown data but leaves m_AvatarSprite alive; UpdateAvatar destroys it when
			// it builds the next sprite.
			m_SocialType = eSocialType.SOCIAL_INVALID;

			// Avatar
			if ( m_Avatar != null )
			{
				m_Avatar.sprite = null;
			}
			if ( m_Texture != null )
			{
				m_Texture = null;
			}

			// Name
			if ( m_PlayerName != null )
			{
				m_PlayerName.text = string.Empty;
			}

			// Score
			if ( m_Score != null )
			{
				m_Score.text = string.Empty;
			}

			// Rank
			if ( m_Rank != null )
			{
				m_Rank.text = string.Empty;
			}

			m_LeaderboardName = string.Empty;

		}

		/// <summary>
		/// With a null player the view is reset. Otherwise rank is shown exactly as passed, and
		/// historyIndex only matters when the display type is not HIGHSCORES.
		/// </summary>
		public virtual void ChangeSocialPlayer( cSocialPlayer socialPlayer, eSocialType socialType, int rank, cLeaderboardDisplay.eLeaderboardDisplayType displayType, string leaderboardName, int historyIndex = 0 )
		{
			// store data
			m_SocialPlayer = socialPlayer;

			if ( m_SocialPlayer == null )
			{
				ResetToDefault();
			}
			else
			{
				// These must be stored before UpdateScore runs, because it reads m_DisplayType to
				// pick highscore or history score.
				m_LeaderboardName = leaderboardName;
				m_DisplayType = displayType;

				// update data
				UpdateName( socialType );
				ChangeSocialType( socialType );
				UpdateAvatar( socialType );
				UpdateName( socialType );	// Updatesince ResetToDefault might set it to be empty (only if it's the same platform)
				UpdateScore( m_LeaderboardName, historyIndex );
				UpdateRank( rank );

				// Runs after m_SocialPlayer is set, since it compares that player with GetMe().
				UpdateBackgrounds();
			}
		}

		public virtual void ChangeSocialType( eSocialType socialType )
		{
            m_SocialType = socialType;
        }

        public virtual void UpdateName(eSocialType socialType)
        {
			// The alternate-font and placeholder steps below run even when no player is set.
			if ( ( m_SocialPlayer != null ) && ( m_PlayerName != null ) )
			{
				// General override of name
				if ( ( m_SocialPlayer == Main.SocialPlayerManager.GetMe() ) && ( string.IsNullOrEmpty( m_MyName ) == false ) )
				{
                    // Only applies when the player is the same object that GetMe() returns and
                    // m_MyName is not blank.
                    m_PlayerName.text = m_MyName;
                }
				else
				{
					// There is no default case, so any other value leaves the text as it was.
					switch ( m_NameType )
					{
						case ( eNameType.FIRST_NAME ):
						{
							m_PlayerName.text = m_SocialPlayer.GetFirstName( socialType );
							break;
						}
						case ( eNameType.LAST_NAME ):
						{
							m_PlayerName.text = m_SocialPlayer.GetLastName( socialType );
							break;
						}
						case ( eNameType.FULL_NAME ):
						{
							m_PlayerName.text = m_SocialPlayer.GetFullName( socialType );
							break;
						}
					}
				}
				
			}

			// Moves the name into the legacy Text and empties the TextMeshPro field, so only one
			// of the two shows it.
			if ((m_AlternateFontText != null) && (m_PlayerName != null))
			{
				m_PlayerName.ForceMeshUpdate();
				m_AlternateFontText.text = m_PlayerName.text;
				m_PlayerName.text = string.Empty;
			}
			// When an alternate Text is set, the TextMeshPro field was emptied just above, so this
			// replacement only happens without one.
			if (m_PlayerName != null && m_PlayerName.text.StartsWith("WaitingForName"))
			{
				m_PlayerName.text = "Waiting For Name";
				m_PlayerName.ForceMeshUpdate();
			}
		}

        public virtual void UpdateAvatar(eSocialType socialType)
        {
			if ( ( m_SocialPlayer != null ) && ( m_Avatar != null ) )
			{
				// GetAvatar fills m_Texture by reference. On true, each call builds a new sprite
				// covering the whole texture with a centred pivot, and destroys the one built before.
				if ( m_SocialPlayer.GetAvatar( socialType, ref m_Texture ) )
				{
					if ( m_AvatarSprite != null )
					{
						Destroy( m_AvatarSprite );
					}
					// The rect spans the whole texture; a 128x96 texture gives Rect(0, 0, 128,
					// 96).
					m_AvatarSprite = Sprite.Create( m_Texture, new Rect( 0, 0, m_Texture.width, m_Texture.height ), new Vector2( 0.5f, 0.5f ) );
					m_Avatar.sprite = m_AvatarSprite;
				}
			}
		}

		/// <summary>
		/// HIGHSCORES reads GetHighscore and ignores historyIndex; any other display type reads the
		/// score stored at historyIndex.
		/// </summary>
		public void UpdateScore( string leaderboardName, int historyIndex )
		{
			if ( ( m_SocialPlayer != null ) && ( m_Score != null ) )
			{
				int score = 0;
				if ( m_DisplayType == cLeaderboardDisplay.eLeaderboardDisplayType.HIGHSCORES )
				{
					score = m_SocialPlayer.GetHighscore( leaderboardName );	
				}
				else
				{
					score = m_SocialPlayer.GetScore( leaderboardName, historyIndex );
				}

				if ( m_IncludeCommaSeperatorInScore )
				{
                    // Groups thousands using the current culture's separator, e.g. 1234567 becomes
                    // "1,234,567" in English cultures and 0 becomes "0".
                    m_Score.text = score.ToString("#,##0");
                }
				else
				{
                    // Writes the digits without grouping, e.g. 1234567 becomes "1234567".
                    m_Score.SetText("{0}", score);
                }
				
				// Only a score of exactly 0 shows the no-score object; any other value, negative
				// ones included, hides it.
				if ( score == 0 )
				{
					if ( m_NoScoreSetObject != null )
					{
						m_NoScoreSetObject.SetActive( true );
					}
				}
				else
				{
					if ( m_NoScoreSetObject != null )
					{
						m_NoScoreSetObject.SetActive( false );
					}
				}
			}
		}

        /// <summary>
        /// Shows the given number without reading the leaderboard and without touching
        /// m_NoScoreSetObject, but it still requires a player to be set.
        /// </summary>
        public void UpdateScore(int score)
        {
            if ((m_SocialPlayer != null) && (m_Score != null))
            {
                if (m_IncludeCommaSeperatorInScore)
                {
                    m_Score.text = score.ToString("#,##0");
                }
                else
                {
                    m_Score.SetText("{0}", score);
                }           
            }
        }

        public void UpdateRank( int rank )
		{
			if ( ( m_SocialPlayer != null ) && ( m_Rank != null ) )
			{
				m_Rank.text = rank.ToString();
			}
		}

		/// <summary>
		/// Nothing changes unless both variants are assigned; a null player, or any player other
		/// than GetMe(), gets the friend background.
		/// </summary>
		public void UpdateBackgrounds()
		{
			if ( ( m_MeBackgroundVarient != null ) && ( m_FriendBackgroundVarient != null ) )
			{
				if ( m_SocialPlayer == null )
				{
					m_FriendBackgroundVarient.SetActive( true );
					m_MeBackgroundVarient.SetActive( false );
				}
				else
				{
					if ( m_SocialPlayer == Main.SocialPlayerManager.GetMe() )
					{
						m_FriendBackgroundVarient.SetActive( false );
						m_MeBackgroundVarient.SetActive( true );
					}
					else
					{
						m_FriendBackgroundVarient.SetActive( true );
						m_MeBackgroundVarient.SetActive( false );
					}
				}
			}
		}

		public virtual bool IsPlayerValid()
		{
			return m_SocialPlayer != null;
		}

		public bool IsTextureValid()
		{
			return m_Texture != null;
		}

		public void SetVisible( bool visible )
		{
			gameObject.SetActive( visible );
		}

		// ---------------------------------------
		protected cSocialPlayer m_SocialPlayer;
		/// <summary>
		/// Set by ChangeSocialPlayer and read by UpdateScore.
		/// </summary>
		protected cLeaderboardDisplay.eLeaderboardDisplayType m_DisplayType;

		protected CanvasGroup m_CanvasGroup;

		// ---------------------------------------
		public Image m_Avatar;
		[Tooltip( "If you want a different background for you, put the game object holding that background here" )]
		public GameObject m_MeBackgroundVarient;
		[Tooltip( "If you want a different background for friends, put the game object holding that background here" )]
		public GameObject m_FriendBackgroundVarient;

		public TextMeshProUGUI m_PlayerName;
		/// <summary>
		/// FormerlySerializedAs keeps inspector values that were saved under the field name
		/// m_TestText.
		/// </summary>
		[FormerlySerializedAs( "m_TestText" ), Tooltip( "This is useful when the usual font doesn't support all characters (i.e. great for leaderboards with foreign characters)" )]
		public Text m_AlternateFontText;
		public eNameType m_NameType = eNameType.FIRST_NAME;

		public TextMeshProUGUI m_Score;
		public TextMeshProUGUI m_Rank;
		[Tooltip( "If the score is 0, display this object" )]
		public GameObject m_NoScoreSetObject;

		[Tooltip( "If this is you, what name should be displayed (leave blank if you want to use the name that comes from the social service you're connected to" )]
		public string m_MyName = "Me";
		public bool m_IncludeCommaSeperatorInScore = true;

		protected eSocialType m_SocialType;
		protected Texture2D m_Texture;
		/// <summary>
		/// Destroyed by UpdateAvatar before a new sprite replaces it.
		/// </summary>
		protected Sprite m_AvatarSprite;
		protected string m_LeaderboardName = string.Empty;
	}
}
