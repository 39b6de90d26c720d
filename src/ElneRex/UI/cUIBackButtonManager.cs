/*
 * Lets UI parts claim the Escape key press. Listeners add and remove themselves through the
 * register methods. On each press, Update offers it to them until one returns true, then
 * broadcasts whether any did. Awake publishes the instance through Main.BackButtonManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElneRex.UI
{
    public class cUIBackButtonManager : MonoBehaviour
    {
        List<IUIBackButtonListener> m_ButtonContainers = new List<IUIBackButtonListener>();

        /// <summary>
        /// Starts as an empty lambda, so Update can invoke it with no subscribers and without a
        /// null check.
        /// </summary>
        public static BackButtonPressedDelegate OnBackButtonPressed = (bool a) => { };
        public delegate void BackButtonPressedDelegate(bool bButtonHandled);

        void Awake()
        {
            Main.BackButtonManager = this;
        }

        public void RegisterBackButton(IUIBackButtonListener buttonContainer)
        {
            m_ButtonContainers.Add(buttonContainer);
        }

        public void DeRegisterBackButton(IUIBackButtonListener buttonContainer)
        {
            m_ButtonContainers.Remove(buttonContainer);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                int count = m_ButtonContainers.Count;
                bool bBackButtonHandled = false;
                // Walks backwards, so the most recently registered listener gets the first chance.
                // Null entries are skipped, and the first true ends the walk.
                for (int i = count - 1; i >= 0 ; i--)
                {
                    if (m_ButtonContainers[i] == null)
                    {
                        continue;
                    }
                    if (m_ButtonContainers[i].BackButtonPressed())
                    {
                        bBackButtonHandled = true;
                        break;
                    }
                }

                OnBackButtonPressed(bBackButtonHandled);
            }
        }
    }
}
