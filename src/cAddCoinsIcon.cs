/*
 * Registers as Main.AddCoinsIcon and stays active only while the game state is TITLE_SCREEN,
 * rechecked on enable and each Refresh.
 */
using UnityEngine;

public class cAddCoinsIcon : MonoBehaviour, IAwake
{
    public void OnAwake()
    {
        Main.AddCoinsIcon = this;
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        bool bShouldBeActive = Main.GameManager.m_State == cGameManager.eState.TITLE_SCREEN;
        if(gameObject.activeSelf != bShouldBeActive) { gameObject.SetActive(bShouldBeActive); }
    }
}
