/*
 * Spawns hidden crime lords for every environment into the jail cells, then shows one
 * environment's cells at a time. Init must run before ShowCells, because ShowCells reads the
 * per-environment lists that Init fills. ShowCells hides every crime lord, turns on the first
 * CrimeLordsToUnlockNext cells and fills the first crimeLordsCaught of them. It then swaps in that
 * environment's jail meshes and lays out the active cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class cJailCellScreen : MonoBehaviour
{
    [SerializeField]
    private cJailCell[] m_Jails;

    [SerializeField]
    private float m_XWidth = 212;
    [SerializeField]
    private float m_YHeight = 420;

	/// <summary>
	/// One entry per environment, added in enum order by Init, so an entry is found by casting the
	/// environment type to int.
	/// </summary>
	private List<CrimeLordList> m_AllCrimeLords;

	public class CrimeLordList
	{
		public List<cCrimeLord> m_CrimeLords = new List<cCrimeLord>();

		public void HideAll()
		{
			for(int i = 0; i < m_CrimeLords.Count; ++i)
			{
				m_CrimeLords[i].Hide();
			}
		}
	}

	/// <summary>
	/// Needs m_Jails to hold at least CrimeLordsToUnlockNext cells for every environment. Crime
	/// lord i of every environment is parented under cell i, so ShowCells can reveal index i inside
	/// that same cell.
	/// </summary>
	public void Init()
	{
		int envrionmentCount = Main.EnvironmentManager.m_iEnvironmentCount;

		m_AllCrimeLords = new List<CrimeLordList>(envrionmentCount);

		for (int envrionmentIndex = 0; envrionmentIndex < envrionmentCount; ++envrionmentIndex)
		{
			cEnvironmentData environmentData = Main.EnvironmentManager.GetEnvironmentData((eEnvironment)envrionmentIndex);

			m_AllCrimeLords.Add(new CrimeLordList());

			for (int criminalCount = 0; criminalCount < environmentData.CrimeLordsToUnlockNext; ++criminalCount)
			{
				GameObject crimeLordObject = Instantiate(environmentData.m_CrimeLordPrefab, m_Jails[criminalCount].m_CriminalHolder.transform);
				// Copies the holder's layer onto the whole spawned hierarchy so it renders with
				// the cell rather than on the prefab's own layer.
				cGlobalData.SetLayerRecursively(crimeLordObject.transform, m_Jails[criminalCount].m_CriminalHolder.layer);
				cCrimeLord crimeLord = crimeLordObject.GetComponent<cCrimeLord>();
				crimeLordObject.SetActive(false);

				m_AllCrimeLords[envrionmentIndex].m_CrimeLords.Add(crimeLord);
			}
		}
	}

	public void ShowCells(cEnvironmentData data, int crimeLordsCaught)
	{
		// Hiding every environment first stops crime lords from a previously shown environment
		// staying visible.
		for(int i = 0; i < m_AllCrimeLords.Count; ++i)
		{
			m_AllCrimeLords[i].HideAll();
		}

		int jailCount = data.CrimeLordsToUnlockNext;

		for (int i = 0; i < m_Jails.Length; ++i)
		{
			// Example: with 4 jails needed and 2 caught, cells 0 and 1 are occupied and show crime
			// lords, cells 2 and 3 are active but empty, and any further cells are switched off.
			if(i < jailCount)
			{
				m_Jails[i].UpdateJail(true);
				bool occupied = i < crimeLordsCaught;
				m_Jails[i].SetOccupied(occupied);

				if(occupied)
				{
					m_AllCrimeLords[(int)data.m_EnvironmentType].m_CrimeLords[i].Show(data.m_EnvironmentType, i, false);
				}
			}
			else
			{
				m_Jails[i].UpdateJail(false);
			}

			// Meshes are swapped on every cell, switched off or not.
			m_Jails[i].m_JailMeshFilter.mesh = data.m_JailPrefab.GetJailMesh();
			m_Jails[i].m_JailDoorMeshFilter.mesh = data.m_JailPrefab.GetJailDoorMesh();
		}

		PositionCells(jailCount);
	}

	/// <summary>
	/// Lays out 1 to 3 cells in one column and 4 to 6 in two columns, with rows at -m_YHeight, 0
	/// and +m_YHeight from bottom to top. Any other amount leaves positions unchanged. Example: 5
	/// gives left/right pairs in the bottom and middle rows and the fifth cell at (-212, 420) with
	/// the default sizes.
	/// </summary>
	private void PositionCells(int amount)
	{
		switch(amount)
		{
			case 1:
				m_Jails[0].transform.localPosition = new Vector3(0, -m_YHeight, 0);
				break;
			case 2:
				m_Jails[0].transform.localPosition = new Vector3(0, -m_YHeight, 0);
				m_Jails[1].transform.localPosition = new Vector3(0, 0, 0);
				break;
			case 3:
				m_Jails[0].transform.localPosition = new Vector3(0, -m_YHeight, 0);
				m_Jails[1].transform.localPosition = new Vector3(0, 0, 0);
				m_Jails[2].transform.localPosition = new Vector3(0, m_YHeight, 0);
				break;
			case 4:
				m_Jails[0].transform.localPosition = new Vector3(-m_XWidth, -m_YHeight, 0);
				m_Jails[1].transform.localPosition = new Vector3(m_XWidth, -m_YHeight, 0);
				m_Jails[2].transform.localPosition = new Vector3(-m_XWidth, 0, 0);
				m_Jails[3].transform.localPosition = new Vector3(m_XWidth, 0, 0);
				break;
			case 5:
				m_Jails[0].transform.localPosition = new Vector3(-m_XWidth, -m_YHeight, 0);
				m_Jails[1].transform.localPosition = new Vector3(m_XWidth, -m_YHeight, 0);
				m_Jails[2].transform.localPosition = new Vector3(-m_XWidth, 0, 0);
				m_Jails[3].transform.localPosition = new Vector3(m_XWidth, 0, 0);
				m_Jails[4].transform.localPosition = new Vector3(-m_XWidth, m_YHeight, 0);
				break;
			case 6:
				m_Jails[0].transform.localPosition = new Vector3(-m_XWidth, -m_YHeight, 0);
				m_Jails[1].transform.localPosition = new Vector3(m_XWidth, -m_YHeight, 0);
				m_Jails[2].transform.localPosition = new Vector3(-m_XWidth, 0, 0);
				m_Jails[3].transform.localPosition = new Vector3(m_XWidth, 0, 0);
				m_Jails[4].transform.localPosition = new Vector3(-m_XWidth, m_YHeight, 0);
				m_Jails[5].transform.localPosition = new Vector3(m_XWidth, m_YHeight, 0);
				break;
		}
	}
}
