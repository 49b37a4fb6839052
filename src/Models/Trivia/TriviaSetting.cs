/*
 * Reads the trivia timer setting: Timer returns 3 unless triviaSettings.dat exists in persistent
 * storage, in which case it deserializes one TriviaSetting from that file and returns its timer.
 */
using System;
using System.IO;
using UnityEngine;

namespace Models.Trivia {
	[Serializable]
	public class TriviaSetting {

		public int timer;

		public static int Timer() {

			int tempTimer = 3;

			if( File.Exists(Application.persistentDataPath + "/triviaSettings.dat") ) {

				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = 
					new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				using (FileStream file = File.Open( Application.persistentDataPath + "/triviaSettings.dat", FileMode.Open )) {
					TriviaSetting setting = (TriviaSetting) bf.Deserialize(file);

					tempTimer = setting.timer;
				}
			}

			return tempTimer;
		}
	}
}
