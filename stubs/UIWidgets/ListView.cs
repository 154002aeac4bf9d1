// Stand-in for the UIWidgets asset's ListView of strings: the items (DataSource), the selected
// index (-1 when none; it follows its item when rows are added or removed, and is -1 once the item is
// gone) and the colours the theme sets.
using System.Collections.Generic;
using UnityEngine;

namespace UIWidgets
{
    public class ListView : MonoBehaviour
    {
        public List<string> DataSource = new List<string>();
        public Color BackgroundColor;
        public Color HighlightedBackgroundColor;
        public Color SelectedBackgroundColor;
        public Color TextColor;
        int selected = -1;
        string selectedItem;

        public int SelectedIndex
        {
            get
            {
                // The row is the selected string itself, so equal names in other rows are not it.
                if (selected < 0 || selected >= DataSource.Count || !ReferenceEquals(DataSource[selected], selectedItem))
                {
                    selected = DataSource.FindIndex(item => ReferenceEquals(item, selectedItem));
                }
                return selected;
            }
            set { Select(value); }
        }

        public void Start()
        {
        }

        public void UpdateItems()
        {
        }

        public void Select(int index)
        {
            selected = index >= 0 && index < DataSource.Count ? index : -1;
            selectedItem = selected == -1 ? null : DataSource[selected];
        }

        public int Add(string item)
        {
            DataSource.Add(item);
            return DataSource.Count - 1;
        }

        public void Clear()
        {
            DataSource.Clear();
            Select(-1);
        }
    }
}
