namespace GARTATRO.Models
{
    /// <summary>
    /// A model for template categories
    /// </summary>
    public class TemplateCategory
    {
        //ID
        public int TemplateCatergoryID { get; set; }

        public string Name { get; set; }

        public TemplateCategory Clone()
        {
            return (TemplateCategory)MemberwiseClone();
        }
    }
}
