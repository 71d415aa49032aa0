namespace GARTATRO.Models
{
    /// <summary>
    /// A model for the languages the console can be shown in
    /// </summary>
    public class LanguageModel
    {
        // the Enums.Language value
        public int Id { get; set; }

        // culture code, for instance en-US
        public string Code { get; set; }

        // name in the language itself
        public string Name { get; set; }

        public string EnglishName { get; set; }

        public bool Enabled { get; set; }

        public bool IsDefault { get; set; }
    }
}
