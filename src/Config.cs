/// <summary>
/// Holds app-wide settings as mutable static fields, and QuizDatabase holds a fixed list of quiz
/// entries. The Config values start from these literals and last for the whole process, so a change
/// that ConfigSetter makes in one scene is seen by every later reader, such as ContentScaler
/// checking GAME_TYPE, until the app restarts. QuizDatabase builds its list once, when the class is
/// first used, and every caller shares that single list.
/// </summary>
public static class Config
{
    /// <summary>
    /// ConfigSetter.ChangeLanguage overwrites this and then passes it to LanguageManager.Init, so
    /// it holds the current language and not only the starting one.
    /// </summary>
    public static string DEFAULT_LANGUAGE = "hu";
    public static GameType GAME_TYPE = GameType.HOME;
    /// <summary>
    /// ConfigSetter.ChangeName overwrites it as given, with no trimming or empty check.
    /// </summary>
    public static string NAME = "minta teszt";
}

/// <summary>
/// readonly fixes only the list reference, so code holding QuizList can still add, remove or
/// reorder entries and change their properties through QuizContent's public setters.
/// </summary>
public static class QuizDatabase
{

/// <summary>
/// Holds twenty-five entries, each with four answer strings named after the question id plus
/// _answerA to _answerD. answerCorrectIndex is a zero-based index into answerList: for quiz01 the
/// value 1 selects quiz01_answerB, and for quiz08 the value 3 selects quiz08_answerD. Entries
/// quiz03, quiz07 and quiz09 are marked Number and the rest are Text. From the tenth entry on, the
/// ids keep the leading zero, so quiz010 follows quiz09.
/// </summary>
public static readonly System.Collections.Generic.List<QuizContent> QuizList = new System.Collections.Generic.List<QuizContent>
{
new QuizContent { question = "quiz01", answerList = new[] { "quiz01_answerA", "quiz01_answerB", "quiz01_answerC", "quiz01_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz02", answerList = new[] { "quiz02_answerA", "quiz02_answerB", "quiz02_answerC", "quiz02_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz03", answerList = new[] { "quiz03_answerA", "quiz03_answerB", "quiz03_answerC", "quiz03_answerD" }, answerCorrectIndex = 0, type = QuizContent.QuizType.Number },
new QuizContent { question = "quiz04", answerList = new[] { "quiz04_answerA", "quiz04_answerB", "quiz04_answerC", "quiz04_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz05", answerList = new[] { "quiz05_answerA", "quiz05_answerB", "quiz05_answerC", "quiz05_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz06", answerList = new[] { "quiz06_answerA", "quiz06_answerB", "quiz06_answerC", "quiz06_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz07", answerList = new[] { "quiz07_answerA", "quiz07_answerB", "quiz07_answerC", "quiz07_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Number },
new QuizContent { question = "quiz08", answerList = new[] { "quiz08_answerA", "quiz08_answerB", "quiz08_answerC", "quiz08_answerD" }, answerCorrectIndex = 3, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz09", answerList = new[] { "quiz09_answerA", "quiz09_answerB", "quiz09_answerC", "quiz09_answerD" }, answerCorrectIndex = 0, type = QuizContent.QuizType.Number },
new QuizContent { question = "quiz010", answerList = new[] { "quiz010_answerA", "quiz010_answerB", "quiz010_answerC", "quiz010_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz011", answerList = new[] { "quiz011_answerA", "quiz011_answerB", "quiz011_answerC", "quiz011_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz012", answerList = new[] { "quiz012_answerA", "quiz012_answerB", "quiz012_answerC", "quiz012_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz013", answerList = new[] { "quiz013_answerA", "quiz013_answerB", "quiz013_answerC", "quiz013_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz014", answerList = new[] { "quiz014_answerA", "quiz014_answerB", "quiz014_answerC", "quiz014_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz015", answerList = new[] { "quiz015_answerA", "quiz015_answerB", "quiz015_answerC", "quiz015_answerD" }, answerCorrectIndex = 0, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz016", answerList = new[] { "quiz016_answerA", "quiz016_answerB", "quiz016_answerC", "quiz016_answerD" }, answerCorrectIndex = 3, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz017", answerList = new[] { "quiz017_answerA", "quiz017_answerB", "quiz017_answerC", "quiz017_answerD" }, answerCorrectIndex = 0, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz018", answerList = new[] { "quiz018_answerA", "quiz018_answerB", "quiz018_answerC", "quiz018_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz019", answerList = new[] { "quiz019_answerA", "quiz019_answerB", "quiz019_answerC", "quiz019_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz020", answerList = new[] { "quiz020_answerA", "quiz020_answerB", "quiz020_answerC", "quiz020_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz021", answerList = new[] { "quiz021_answerA", "quiz021_answerB", "quiz021_answerC", "quiz021_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz022", answerList = new[] { "quiz022_answerA", "quiz022_answerB", "quiz022_answerC", "quiz022_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz023", answerList = new[] { "quiz023_answerA", "quiz023_answerB", "quiz023_answerC", "quiz023_answerD" }, answerCorrectIndex = 2, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz024", answerList = new[] { "quiz024_answerA", "quiz024_answerB", "quiz024_answerC", "quiz024_answerD" }, answerCorrectIndex = 1, type = QuizContent.QuizType.Text },
new QuizContent { question = "quiz025", answerList = new[] { "quiz025_answerA", "quiz025_answerB", "quiz025_answerC", "quiz025_answerD" }, answerCorrectIndex = 3, type = QuizContent.QuizType.Text },
};
}
