/*
 * Shows a multiple-choice quiz picked at random from one five-entry group of
 * QuizDatabase.QuizList, on one of two panel layouts chosen by the quiz type. Every new quiz
 * rewires each answer button to AnswerTrue or AnswerFalse, which hide both quiz panels, show the
 * matching result panel and store the outcome. OnFieldEnd later reports that outcome to
 * GameManager as 1 or -1, and disabling the component puts the panels back to the popup state.
 */
using UnityEngine;

public class FieldQuiz : MonoBehaviour
{
    [HeaderAttribute("Quiz settings")]
    public int groupIndex = 0;
    [HeaderAttribute("UI")]
    public GameObject panelPopup;
    public GameObject panelQuizA, panelQuizB;

    public UnityEngine.UI.Text questionQuizA, questionQuizB;
    public UnityEngine.UI.Text[] answersQuizA, answersQuizB;
    public UnityEngine.UI.Button[] buttonsQuizA, buttonsQuizB;
    public GameObject panelAnswerTrue, panelAnswerFalse;
    /// <summary>
    /// Set by the answer handlers and read only by OnFieldEnd; Restart leaves it unchanged.
    /// </summary>
    private bool quizSolved = false;

    public void OnDisable()
    {
        Restart();
    }

    public void Update(){
        // Pressing K throws a new quiz from any state.
        if(Input.GetKeyDown(KeyCode.K)){
            ThrowNewQuiz();
        }
    }

    /// <summary>
    /// Show a new quiz
    /// </summary>
    public void ThrowNewQuiz()
    {
        // Random.Range with int bounds excludes the upper bound, so this picks one of five
        // consecutive entries; groupIndex 2 gives indices 10 to 14.
        QuizContent q = QuizDatabase.QuizList[groupIndex * 5 + Random.Range(0, 5)];

        // Text-type quizzes use layout A; every other type uses layout B.
        if (q.type == QuizContent.QuizType.Text)
        {
            InitQuizTypeA(q);
        }
        else
        {
            InitQuizTypeB(q);
        }
    }

    public void AnswerTrue()
    {

        panelQuizA.SetActive(false);
        panelQuizB.SetActive(false);
        panelAnswerTrue.SetActive(true);
        quizSolved = true;
    }

    public void AnswerFalse()
    {
        panelQuizA.SetActive(false);
        panelQuizB.SetActive(false);
        panelAnswerFalse.SetActive(true);
        quizSolved = false;
    }

    public void OnFieldEnd()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.FieldEnded(quizSolved ? 1 : -1);
        }
    }

    private void InitQuizTypeA(QuizContent selectedQuiz)
    {
        panelQuizA.SetActive(true);
        panelQuizB.SetActive(false);

        // Label text may hold a literal backslash followed by n, which becomes a real line break
        // here.
        questionQuizA.text = LanguageManager.Instance.GetLabel(selectedQuiz.question).Replace("\\n", "\n");

        for (var i = 0; i < answersQuizA.Length; i++)
        {
            // Each answer text takes the entry of the same index, so answerList must be at least
            // as long as the text array.
            answersQuizA[i].text = LanguageManager.Instance.GetLabel(selectedQuiz.answerList[i]);
        }

        for (var i = 0; i < buttonsQuizA.Length; i++)
        {
            // Clearing listeners first keeps handlers from earlier quizzes from stacking on the
            // same button.
            buttonsQuizA[i].onClick.RemoveAllListeners();

            // Only the button whose index equals answerCorrectIndex reports a right answer.
            if (i == selectedQuiz.answerCorrectIndex)
            {
                buttonsQuizA[i].onClick.AddListener(() => AnswerTrue());
            }
            else
            {
                buttonsQuizA[i].onClick.AddListener(() => AnswerFalse());
            }
        }
    }

    private void InitQuizTypeB(QuizContent selectedQuiz)
    {
        panelQuizA.SetActive(false);
        panelQuizB.SetActive(true);

        questionQuizB.text = LanguageManager.Instance.GetLabel(selectedQuiz.question).Replace("\\n", "\n");

        for (var i = 0; i < answersQuizB.Length; i++)
        {
            answersQuizB[i].text = LanguageManager.Instance.GetLabel(selectedQuiz.answerList[i]);
        }

        for (var i = 0; i < buttonsQuizB.Length; i++)
        {
            buttonsQuizB[i].onClick.RemoveAllListeners();

            if (i == selectedQuiz.answerCorrectIndex)
            {
                buttonsQuizB[i].onClick.AddListener(() => AnswerTrue());
            }
            else
            {
                buttonsQuizB[i].onClick.AddListener(() => AnswerFalse());
            }
        }
    }

    /// <summary>
    /// Restart to start state
    /// </summary>
    private void Restart()
    {
        panelPopup.SetActive(true);
        panelQuizA.SetActive(false);
        panelQuizB.SetActive(false);
        panelAnswerTrue.SetActive(false);
        panelAnswerFalse.SetActive(false);
    }
}
