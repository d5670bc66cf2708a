/*
 * Holds an email template identified by Id and Code, with its Template, its TemplateText and a
 * Subject.
 */
namespace EvneZo.Models
{
    public sealed class EmailTemplate
    {

        public int Id { get; set; }

        public string Code { get; set; }

        public string Template { get; set; }

        public string TemplateText { get; set; }

        public string Subject { get; set; }
    }

}
