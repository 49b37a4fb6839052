/*
 * Loads the trivia question list, either from a saved binary file or, when none exists, from a
 * bundled JSON resource. FormatQuestions turns the JSON into QuestionObj records with their
 * AnswerObj options, and FormatAnswer maps an answer's 1-based position to the letter kept in
 * correctAnswer. When the connectivity check fails, GetQuestions shuffles both questions and
 * answers and recomputes each letter.
 */
using System.IO;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Models.Trivia {
	[Serializable]
	public class QuestionObj {

		public string question;
		public bool status;
		public List<AnswerObj> answers;
		public char correctAnswer;
		public string audioUrl;
		public string audioFilename;

		public static List<QuestionObj> GetQuestions() {

			List<QuestionObj> questions = new List<Models.Trivia.QuestionObj>();

			if( System.IO.File.Exists(Application.persistentDataPath + "/triviaQuestion1.dat") ) {

				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = 
					new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				using (FileStream file = File.Open( Application.persistentDataPath + "/triviaQuestion1.dat", FileMode.Open )) {

					// The save file holds serialized QuestionObj records back to back, so
					// deserializing repeats until the stream position reaches its length.
					while(file.Position != file.Length){
						QuestionObj question = (QuestionObj) bf.Deserialize(file);
						questions.Add(question);
					}
				}

			} else {	//default trivia file
						
			    // Resources.Load takes a path without an extension, so the ".json" suffix is
			    // removed to give "Files/triviaQuestions".
			    TextAsset questionTextFile = Resources.Load<TextAsset>("Files/" + "triviaQuestions.json".Replace(".json", string.Empty));
			    var jsonObject = new JSONObject(questionTextFile.text);

				questions = QuestionObj.FormatQuestions(jsonObject);

			}

			// The shuffle runs only when the connection check returns false; otherwise the list
			// keeps its loaded order.
			if(!VideoUI.CheckForInternetConnection("http://list.storyapp.example")) {

				//Shuffle Code
				for( int a = 0; a < questions.Count; a++ ) {
					QuestionObj temp = questions[a];
 					// Random.Range with int arguments excludes the maximum, so rnd falls in [a,
 					// Count-1], making this a Fisher-Yates shuffle.
 					int rnd = UnityEngine.Random.Range( a, questions.Count );
					questions[a] = questions[rnd];
					questions[rnd] = temp;

					List<AnswerObj> answers = questions[a].answers;
					for(int i=0 ; i< answers.Count; i++){
						AnswerObj tempAnswer = answers[i];
						int rn = UnityEngine.Random.Range(i, answers.Count);
						answers[i] = answers[rn];
						answers[rn] = tempAnswer;
						// Slot i holds its final answer once swapped, so the letter follows the
						// correct answer's new slot; a correct answer landing at index 2 gives
						// 'C'.
						if(answers[i].isCorrect) {
							questions[a].correctAnswer = QuestionObj.FormatAnswer( i + 1 );		
						}
					}
					questions[a].answers = answers;
				}
			}

			return questions;
		}

		public static List<QuestionObj> FormatQuestions(JSONObject obj) {

			List<QuestionObj> questions = new List<Models.Trivia.QuestionObj>();
			for( int j = 0; j < obj.GetField("results").Count; j++ ) {
				QuestionObj questionSample = new QuestionObj();
				List<AnswerObj> answerSamples = new List<AnswerObj>();
				questionSample.question = obj.GetField("results")[j].GetField("question").str;
				questionSample.audioUrl = obj.GetField("results")[j].GetField("audio_url").str;
				questionSample.audioFilename = obj.GetField("results")[j].GetField("audio_filename").str;
				for( int i = 0; i < obj.GetField("results")[j].GetField("answers").Count; i++ ) {
					AnswerObj answerSample = new AnswerObj();
					answerSample.answer = obj.GetField("results")[j].GetField("answers")[i].GetField("answer").str;   

					// is_correct counts as true whether it arrives as the string "1" or the number
					// 1.
					answerSample.isCorrect = (obj.GetField("results")[j].GetField("answers")[i].GetField("is_correct").str == "1" || 
					                   obj.GetField("results")[j].GetField("answers")[i].GetField("is_correct").n == 1)? true : false;
					answerSample.audioUrl = obj.GetField("results") [j].GetField ("answers") [i].GetField ("audio_url").str;  
					answerSample.audioFilename = obj.GetField("results") [j].GetField ("answers") [i].GetField ("audio_filename").str;  
					
					// If several answers are correct the last one's letter wins; if none is,
					// correctAnswer keeps the default char value.
					if(answerSample.isCorrect){
						questionSample.correctAnswer = QuestionObj.FormatAnswer( i + 1 );		
					}
					answerSamples.Add(answerSample);
				}
				questionSample.answers = answerSamples;
				questions.Add(questionSample);
			}
	        return questions;
		}

		/// <summary>
		/// Positions 1 to 4 become 'A' to 'D'; any other number, such as 0 or 5, falls through and
		/// returns 'A'.
		/// </summary>
		public static char FormatAnswer(int num) {
			char newChar = 'A';
			switch(num) {
				case 1:
					newChar = 'A';
					break;
				case 2:
					newChar = 'B';
					break;
				case 3:
					newChar = 'C';
					break;
				case 4:
					newChar = 'D';
					break;
				default:
				break;
			}
			return newChar;
		}
	}
}
