using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Base of the save data components that cSaveDataManager gathers from its GameObject. Each one
	/// keeps its data in m_SaveData and writes it to its own file under
	/// Application.persistentDataPath, named by the manager from SaveKey.
	/// </summary>
	public class cSaveDataComponent : MonoBehaviour
	{
		/// <summary>
		/// Base of the data classes. Every field of a [Serializable] data class is saved, private
		/// ones included; a loaded object is not constructed, so fields missing from an older file
		/// stay at their type default until the component's AfterLoad fixes them.
		/// </summary>
		[Serializable]
		public class cSaveData
		{
		}

		// Set in the inspector; unique and non-empty for the manager to load.
		public String SaveKey = String.Empty;

		protected cSaveData m_SaveData = null;


		// Replaces the data with a loaded object
		public virtual void ObjectToSaveData(object obj)
		{
			m_SaveData = (cSaveData)obj;
		}

		// Called by the manager after loading, whether or not a file was loaded
		public virtual void Init()
		{
		}

		// Hooks
		protected virtual void BeforeSave()
		{
		}

		protected virtual void AfterLoad()
		{
		}

		protected virtual void BeforeDelete()
		{
		}

		protected virtual void AfterDelete()
		{
		}


		private String GetFilePath(String fileName)
		{
			return Application.persistentDataPath + "/" + fileName;
		}

		public void SaveFile(String fileName)
		{
			BeforeSave();

			DataContractSerializer serializer = new DataContractSerializer(m_SaveData.GetType());
			using (FileStream file = File.Create(GetFilePath(fileName)))
			{
				serializer.WriteObject(file, m_SaveData);
			}
		}

		/// <summary>
		/// Reads the file as the type of the data in use. A file that cannot be read is logged and
		/// the data in use is kept.
		/// </summary>
		public void LoadFile(String fileName)
		{
			object obj = null;
			try
			{
				DataContractSerializer serializer = new DataContractSerializer(m_SaveData.GetType());
				using (FileStream file = File.OpenRead(GetFilePath(fileName)))
				{
					obj = serializer.ReadObject(file);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Could not load save file " + fileName + ": " + e.Message);
				return;
			}

			ObjectToSaveData(obj);
			AfterLoad();
		}

		public void DeleteFile(String fileName)
		{
			BeforeDelete();

			String filePath = GetFilePath(fileName);
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}

			AfterDelete();
		}
	}
}
