// Stand-in for the UIWidgets asset's Spinner (a number field with plus and minus) and Progressbar.
using UnityEngine.UI;

namespace UIWidgets
{
    public class Spinner : InputField
    {
        public int Min;
        public int Max = 100;
        int current;

        /// <summary>Kept within Min..Max; the field shows it.</summary>
        public int Value
        {
            get { return current; }
            set
            {
                current = System.Math.Clamp(value, Min, System.Math.Max(Min, Max));
                text = current.ToString();
            }
        }
    }

    public class Progressbar : UnityEngine.MonoBehaviour
    {
        public int Value;
    }
}
