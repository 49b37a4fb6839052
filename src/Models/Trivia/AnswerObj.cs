/*
 * One trivia answer option, with its correctness flag and audio references.
 */
using System;

namespace Models.Trivia {
	[Serializable]
	public class AnswerObj {

		public string answer;
		public bool isCorrect;
		public string audioUrl;
		public string audioFilename;

	}
}
