/*
 * Flags choosing the validation, email, billing resume and AT sending steps, plus the Report name
 * string.
 */
namespace EvneZo.Models
{
    public sealed class SaftPreferences
    {
        public bool Validate { get; set; }
        public bool SendEmail { get; set; }
        public bool SendBillingResume { get; set; }
        public bool SendAT { get; set; }
        public string Report { get; set; }
    }
}
