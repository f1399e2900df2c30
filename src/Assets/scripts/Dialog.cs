/*
 * Plain data for one dialog line, filled from JSON by LitJson mapping.
 */
namespace Assets.scripts
{
    class Dialog
    {
        public string actor { get; set; }
        public string text { get; set; }
        public string delay { get; set; }
    }
}
