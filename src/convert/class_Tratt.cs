/*
 * Declares an empty Tratt class whose constructor does nothing.
 */
using System.Windows.Forms;
using VestCtRN.Properties;

namespace VestCtRN
{
    class Tratt
    {
        public Tratt()
        {
        return;
        }
    }
}
