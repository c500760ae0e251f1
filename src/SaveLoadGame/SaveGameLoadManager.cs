using UnityEngine;
using System.Collections.Generic;

namespace SaveLoadGame
{
	//Add and Remove game objects you want to serialize /deserialize here.
	internal class SaveGameLoadManager
	{
		#region Class Constructor
		
		// Contructor for the SaveGameLoadManager
		public SaveGameLoadManager()
		{
        }
		#endregion
		#region Internal Data
		private List<GameObject> m_serializeGameObjectList = new List<GameObject>();
		#endregion
		public void Serialize(string id)
		{
        }
		/// <summary>
		/// Objects are kept in call order. The list does not check for duplicates, so adding one
		/// object twice stores it twice.
		/// </summary>
		public void AddGameObject(GameObject aGameObject)
		{
			m_serializeGameObjectList.Add(aGameObject);
		}
	}
};
