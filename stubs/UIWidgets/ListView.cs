// Stand-in for the UIWidgets asset's ListView of strings: the items (DataSource), the selected
// index (-1 when none, following its item when UpdateItems is called) and the colours the theme sets.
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
            get { return selected >= 0 && selected < DataSource.Count ? selected : -1; }
            set { Select(value); }
        }

        public void Start()
        {
        }

        public void UpdateItems()
        {
            selected = selectedItem == null ? -1 : DataSource.IndexOf(selectedItem);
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

        public void Remove(string item)
        {
            int index = DataSource.IndexOf(item);
            if (index < 0)
            {
                return;
            }
            DataSource.RemoveAt(index);
            if (index == selected)
            {
                Select(-1);
            }
            else if (index < selected)
            {
                selected--;
            }
        }

        public void Clear()
        {
            DataSource.Clear();
            Select(-1);
        }
    }
}
