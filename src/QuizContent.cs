/// <summary>
/// One quiz question with its answer strings, the zero-based index of the correct answer and its
/// kind.
/// </summary>
public class QuizContent
{
    public string question { get; set; }
    public string[] answerList { get; set; }
    public int answerCorrectIndex { get; set; }
    public QuizType type { get; set; }

    public enum QuizType
    {
        Text,
        Number
    }
}
