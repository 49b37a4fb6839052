/*
 * Holds one puzzle entry built from a parsed JSON object: the constructor copies each field once,
 * and the getters then hand the values to callers. Only the unlock flag and the badge can change
 * after construction, through their two setters. Four badge thresholds fall back to fixed times
 * when their keys are absent, and the answer audio path stays null when its JSON value is null.
 * The class is marked serializable, so a serializer can write out and read back its private
 * fields.
 */
namespace Models.Puzzles {

    [System.Serializable]
    public class Question {

        /// <summary>
        /// Stored as a float because it is read from the JSON number value n; whole-number ids come
        /// back as whole floats.
        /// </summary>
        private float id;
        private bool isUnlock;
        private string badge;
        private string grid;
        private string imagePath;
        private string row;
        private string column;
        private string answer;
        private string audioPath;
        private string question;
        private string answerAudioPath;
        private float firstBadgeTime;
        private float secondBadgeTime;
        private float thirdBadgeTime;
        private float fourthBadgeTime;
        private string firstBadgeMessage;
        private string secondBadgeMessage;
        private string thirdBadgeMessage;
        private string fourthBadgeMessage;

        public Question(JSONObject jsonObject){
            id = jsonObject.GetField("id").n;
            isUnlock = jsonObject.GetField("is_unlock").b;
            badge = jsonObject.GetField("badge").str;
            grid = jsonObject.GetField("grid").str;
            imagePath = jsonObject.GetField("image_path").str;
            row = jsonObject.GetField("row").str;
            column = jsonObject.GetField("column").str;
            audioPath = jsonObject.GetField("audio_path").str;
            answer = jsonObject.GetField("answer").str;
            question = jsonObject.GetField("question").str;
            // The answer audio path is optional: when the JSON value is null the field keeps its
            // default of null, so callers of GetAnswerAudioPath must handle null.
            if(!jsonObject.GetField("answer_audio_path").IsNull) {
                answerAudioPath = jsonObject.GetField("answer_audio_path").str;
            }
            // Each badge time takes the JSON value when its key exists and a default otherwise;
            // the defaults rise 60, 70, 75, 80. A JSON object with only "third_badge_time": 90
            // gives 60, 70, 90 and 80.
            if(jsonObject.HasField("first_badge_time")) {
                firstBadgeTime = jsonObject.GetField("first_badge_time").n;
            } else {
                firstBadgeTime = 60f;
            }
            if(jsonObject.HasField("second_badge_time")) {
                secondBadgeTime = jsonObject.GetField("second_badge_time").n;
            } else {
                secondBadgeTime = 70f;
            }
            if(jsonObject.HasField("third_badge_time")) {
                thirdBadgeTime = jsonObject.GetField("third_badge_time").n;
            } else{
                thirdBadgeTime = 75f;
            }
            if(jsonObject.HasField("fourth_badge_time")) {
                fourthBadgeTime = jsonObject.GetField("fourth_badge_time").n;
            } else {
                fourthBadgeTime = 80f;
            }
            // Unlike the times, the badge messages have no defaults and are read as if every key
            // were present.
            firstBadgeMessage = jsonObject.GetField("first_badge_message").str;
            secondBadgeMessage = jsonObject.GetField("second_badge_message").str;
            thirdBadgeMessage = jsonObject.GetField("third_badge_message").str;
            fourthBadgeMessage = jsonObject.GetField("fourth_badge_message").str;
        }

        public float GetId(){
            return id;
        }

        public bool GetIsUnlock(){
            return isUnlock;
        }

        public string GetBadge() {
            return badge;
        }

        /// <summary>
        /// Together with SetBadge, this is the only way to change a Question after construction;
        /// all other fields stay as read from the JSON.
        /// </summary>
        public void SetIsUnlock(bool isUnlock){
            this.isUnlock = isUnlock;
        }

        public void SetBadge(string badge) {
            this.badge = badge;
        }

        public string GetGrid(){
            return grid;
        }

        public string GetImagePath(){
            return imagePath;
        }

        public string GetAudioPath(){
            return audioPath;
        }

        public string GetAnswer(){
            return answer;
        }

        public string GetQuestion(){
            return question;
        }

        public string GetGridRow() {
            return row;
        }

        public string GetGridColumn() {
            return column;
        }

        public float GetFirstBadgeTime() {
            return firstBadgeTime;
        }

        public float GetSecondBadgeTime() {
            return secondBadgeTime;
        }

        public float GetThirdBadgeTime() {
            return thirdBadgeTime;
        }

        public float GetFourthBadgeTime() {
            return fourthBadgeTime;
        }

        public string GetFirstBadgeMessage() {
            return firstBadgeMessage;
        }

        public string GetSecondBadgeMessage() {
            return secondBadgeMessage;
        }

        public string GetThirdBadgeMessage() {
            return thirdBadgeMessage;
        }

        public string GetFourthBadgeMessage() {
            return fourthBadgeMessage;
        }

        public string GetAnswerAudioPath(){
            return answerAudioPath;
        }

    }

}
