/*
 * Root object of a dialog JSON file, holding its lines in order.
 */
namespace Assets.scripts
{
    using System.Collections.Generic;

    class DialogList
    {
        public List<Dialog> dialogs { get; set; }
    }
}
