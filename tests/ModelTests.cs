/*
 * Checks the trivia and puzzle models directly, without loading a scene: where the question list
 * comes from (a saved binary file while online, the bundled JSON questions shuffled while
 * offline), how the correct answer is read and turned into a letter, where the trivia timer comes
 * from, and the default badge times of a puzzle question. Saved files are written with
 * BinaryFormatter into the fresh persistentDataPath the base class gives each test, so none is
 * there unless the test writes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Models.Puzzles;
using Models.Trivia;
using UnityEngine;
using Xunit;

public class ModelTests : PlayerTest
{
    /// <summary>
    /// Answers are named by the question and their index; the letter comes from the 1-based
    /// position of the first true, so Saved("first", false, true) gives IndexOf 1, FormatAnswer(2)
    /// and, by the checks below, 'B'.
    /// </summary>
    static QuestionObj Saved(string question, params bool[] correct)
    {
        var answers = correct.Select((isCorrect, i) => new AnswerObj { answer = question + i, isCorrect = isCorrect }).ToList();
        return new QuestionObj { question = question, answers = answers, correctAnswer = QuestionObj.FormatAnswer(correct.ToList().IndexOf(true) + 1) };
    }

    static string Letters(QuestionObj q)
    {
        return q.correctAnswer + ":" + q.answers[q.correctAnswer - 'A'].answer + ":" + q.answers.Single(a => a.isCorrect).answer;
    }

    [Fact]
    public void Questions_come_from_the_saved_file_in_order_when_online()
    {
        // Both questions are serialized one after the other into the same file.
        using (var file = File.Create(Application.persistentDataPath + "/triviaQuestion1.dat"))
        {
            new BinaryFormatter().Serialize(file, Saved("first", false, true));
            new BinaryFormatter().Serialize(file, Saved("second", true, false, false));
        }
        using (new WebStandIn())
        {
            var questions = QuestionObj.GetQuestions();

            Assert.Equal(new[] { "first", "second" }, questions.Select(q => q.question));
            Assert.Equal(new[] { 'B', 'A' }, questions.Select(q => q.correctAnswer));
            Assert.Equal("first0", questions[0].answers[0].answer);
        }
    }

    [Fact]
    public void Offline_the_default_questions_are_shuffled_and_keep_their_correct_letter()
    {
        // The unshuffled questions, read straight from the bundled JSON copied next to the tests,
        // are the reference.
        var resource = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Files/triviaQuestions.json"));
        var original = QuestionObj.FormatQuestions(new JSONObject(resource));
        bool reordered = false;

        // Twenty runs: each must keep the same questions and correct answers, while a single
        // reordering in any run is enough.
        for (int run = 0; run < 20; run++)
        {
            var questions = QuestionObj.GetQuestions();

            // Sorting both sides compares the sets of questions, whatever order the shuffle gave.
            Assert.Equal(original.Select(q => q.question).OrderBy(q => q), questions.Select(q => q.question).OrderBy(q => q));
            foreach (var q in questions)
            {
                // The letter minus 'A' is the answer index, so 'C' is index 2; that answer must be
                // the correct one and have the original correct text.
                var answer = q.answers[q.correctAnswer - 'A'];
                Assert.True(answer.isCorrect, q.question);
                Assert.Equal(original.Single(o => o.question == q.question).answers.Single(a => a.isCorrect).answer, answer.answer);
            }
            // The key joins each question with its answers, so a change in answer order alone also
            // counts as a reorder.
            reordered |= !questions.Select(q => q.question + string.Concat(q.answers.Select(a => a.answer)))
                .SequenceEqual(original.Select(q => q.question + string.Concat(q.answers.Select(a => a.answer))));
        }
        Assert.True(reordered);
    }

    [Fact]
    public void The_correct_answer_is_read_from_is_correct_as_text_or_number()
    {
        var json = new JSONObject(@"{""results"": [{""question"": ""q"", ""audio_url"": ""u"", ""audio_filename"": ""f"", ""answers"": [
            {""answer"": ""a"", ""is_correct"": 0, ""audio_url"": """", ""audio_filename"": """"},
            {""answer"": ""b"", ""is_correct"": ""1"", ""audio_url"": """", ""audio_filename"": """"},
            {""answer"": ""c"", ""is_correct"": 1, ""audio_url"": ""cu"", ""audio_filename"": ""cf""}]}]}");

        var question = QuestionObj.FormatQuestions(json).Single();

        // The text "1" and the number 1 both read as correct; with two correct answers the letter
        // is C, the last of them.
        Assert.Equal(new[] { false, true, true }, question.answers.Select(a => a.isCorrect));
        Assert.Equal('C', question.correctAnswer);
        Assert.Equal("cu", question.answers[2].audioUrl);
    }

    [Fact]
    public void The_trivia_timer_comes_from_its_file_else_3()
    {
        // No settings file exists yet in this test's fresh folder, so the default 3 comes back.
        Assert.Equal(3, TriviaSetting.Timer());

        using (var file = File.Create(Application.persistentDataPath + "/triviaSettings.dat"))
        {
            new BinaryFormatter().Serialize(file, new TriviaSetting { timer = 7 });
        }
        Assert.Equal(7, TriviaSetting.Timer());
    }

    [Fact]
    public void A_puzzle_question_takes_its_badge_times_else_60_70_75_80()
    {
        const string fields = @"""id"": 4, ""is_unlock"": true, ""badge"": ""gold"", ""grid"": ""3x3"", ""image_path"": ""p.png"", ""row"": ""3"",
            ""column"": ""3"", ""audio_path"": ""a.mp3"", ""answer"": ""CAT"", ""question"": ""Who?"", ""answer_audio_path"": null,
            ""first_badge_message"": ""1"", ""second_badge_message"": ""2"", ""third_badge_message"": ""3"", ""fourth_badge_message"": ""4""";

        var defaults = new Question(new JSONObject("{" + fields + "}"));
        // given repeats answer_audio_path after the null in fields; the test expects the later
        // b.mp3 to be read.
        var given = new Question(new JSONObject("{" + fields + @", ""first_badge_time"": 10, ""second_badge_time"": 20,
            ""third_badge_time"": 30, ""fourth_badge_time"": 40, ""answer_audio_path"": ""b.mp3""}"));

        Assert.Equal(new[] { 60f, 70f, 75f, 80f }, new[] { defaults.GetFirstBadgeTime(), defaults.GetSecondBadgeTime(), defaults.GetThirdBadgeTime(), defaults.GetFourthBadgeTime() });
        Assert.Equal(new[] { 10f, 20f, 30f, 40f }, new[] { given.GetFirstBadgeTime(), given.GetSecondBadgeTime(), given.GetThirdBadgeTime(), given.GetFourthBadgeTime() });
        // The numeric id comes back as a float, and a null answer_audio_path gives null.
        Assert.Equal((4f, true, "CAT", null, "4"), (defaults.GetId(), defaults.GetIsUnlock(), defaults.GetAnswer(), defaults.GetAnswerAudioPath(), defaults.GetFourthBadgeMessage()));
        Assert.Equal("b.mp3", given.GetAnswerAudioPath());
    }
}
