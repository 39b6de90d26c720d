/*
 * Public parameterless methods that trigger sound effects through Main.AudioManager, or forward to
 * the level's end segment for vehicle sounds. No state is kept.
 */
using UnityEngine;

public class cAudioAnimationEvent : MonoBehaviour
{

    public void BinShakeSound()
    {
        // Plays only while Main.FindTheRobberScreen.IsPicking() is true.
        if (Main.FindTheRobberScreen.IsPicking())
        {
            Main.AudioManager.TryPlaySound(cAudioManager.eSound.TRASH_CAN_SHAKE, 0f, false);
        }
    }

    public void PlayBinOpenSound()
    {
        Main.AudioManager.TryPlaySound(cAudioManager.eSound.TRASH_CAN_LID_OPEN);
    }

    public void PlayVehicleSkidSound()
    {
        // Relies on Main.LevelManager.m_EndSegment being set when this is called.
        Main.LevelManager.m_EndSegment.PlayVehicleSkidSound();
    }

    public void PlayVehicleLeaveSound()
    {
        Main.LevelManager.m_EndSegment.PlayVehicleLeaveSound();
    }

    /// <summary>
    /// Several methods play sounds whose names differ from their own: pie-in-face plays STAMP, net
    /// plays GENERIC_SWOOSH, the second net plays SMASH and the robber fall plays FLOOR_HIT.
    /// </summary>
    public void PlayPieInFaceSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.STAMP);
    }
    
    public void PlayNetSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.GENERIC_SWOOSH);
    }

    public void PlayNet2SFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.SMASH);
    }

    public void PlayBallAndChainSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.BALL_AND_CHAINS);
    }


    public void PlayLassoSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.LASSO);
    }

    public void PlayBoomerangSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.BOOMERANG);
    }

    public void PlayRobberFallSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.FLOOR_HIT);
    }

    public void PlayHandcuffsSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.HANDCUFFS);
    }
    
    /// <summary>
    /// Padlock opening reuses the generic small reward sting.
    /// </summary>
    public void PlayPadlockOpenSFX() {
            Main.AudioManager.TryPlaySound (cAudioManager.eSound.GENERIC_SMALL_REWARD_STING);
    }


}
