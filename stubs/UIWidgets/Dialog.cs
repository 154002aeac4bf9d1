// Stand-in for the UIWidgets asset's Dialog: Template clones the template object, Show opens the
// clone, puts the message in its content Text (where the template has one) and prints its title,
// message and buttons, and a pressed button runs its action, closing the dialog when the action
// returns true. A dialog shown with a modal colour or backdrop is modal: it blocks the screen behind
// it until it closes. The overloads are the shapes the game calls Show in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace UIWidgets
{
    /// <summary>Button labels and their actions, in the order given.</summary>
    public class DialogActions : IEnumerable<KeyValuePair<string, Func<bool>>>
    {
        readonly List<KeyValuePair<string, Func<bool>>> actions = new List<KeyValuePair<string, Func<bool>>>();

        public void Add(string label, Func<bool> action)
        {
            actions.Add(new KeyValuePair<string, Func<bool>>(label, action));
        }

        public IEnumerator<KeyValuePair<string, Func<bool>>> GetEnumerator()
        {
            return actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Dialog : MonoBehaviour
    {
        static readonly List<Dialog> shown = new List<Dialog>();

        public string title;
        public string message;
        public DialogActions actions = new DialogActions();
        /// <summary>The Text the message shows in.</summary>
        public Text contentText;
        /// <summary>Whether it blocks the screen behind it while open.</summary>
        public bool modal;
        bool isClone;

        /// <summary>The dialog opened last that is still open, or null.</summary>
        public static Dialog Newest
        {
            get
            {
                shown.RemoveAll(d => d == null);
                return shown.LastOrDefault(d => d.gameObject.activeInHierarchy);
            }
        }

        public static bool Close()
        {
            return true;
        }

        /// <summary>A new dialog from this template, under the same parent and hidden until shown.</summary>
        public Dialog Template()
        {
            bool wasActive = gameObject.activeSelf;
            gameObject.SetActive(false);
            Dialog copy = Instantiate(this);
            gameObject.SetActive(wasActive);
            copy.isClone = true;
            copy.transform.SetParent(transform.parent);
            return copy;
        }

        void Open(string title, string message, DialogActions actions, bool modal)
        {
            this.modal = modal;
            this.title = title;
            this.message = message;
            this.actions = actions ?? new DialogActions();
            if (contentText != null)
            {
                contentText.text = message;
            }
            gameObject.SetActive(true);
            shown.Remove(this);
            shown.Add(this);
            Console.WriteLine("[dialog] " + Plain(title));
            if (!string.IsNullOrEmpty(message))
            {
                Console.WriteLine(Plain(message));
            }
            Console.WriteLine(string.Join(" ", this.actions.Select(a => "[" + a.Key + "]")));
        }

        static string Plain(string text)
        {
            return Regex.Replace(text ?? "", "<.*?>", string.Empty);
        }

        /// <summary>Runs the button's action; false when the dialog has no such button.</summary>
        public bool Press(string label)
        {
            Func<bool> action = actions.FirstOrDefault(a => a.Key == label).Value;
            if (action == null)
            {
                return false;
            }
            if (action())
            {
                Hide();
            }
            return true;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            if (isClone)
            {
                Destroy(gameObject);
            }
        }

        public void Show(string title = null, string message = null, DialogActions buttons = null, string focusButton = null, Vector3? position = null, Sprite icon = null, bool modal = false, Sprite modalSprite = null, Color? modalColor = null, Canvas canvas = null)
        {
            Open(title, message, buttons, modal || modalColor.HasValue);
        }

        public void Show(string title, string message, DialogActions buttons, string focusButton, Color backgroundColor)
        {
            Open(title, message, buttons, true);
        }

        public void Show(string caption, string message, DialogActions actions, string defaultButton, Color? modalColor)
        {
            Open(caption, message, actions, modalColor.HasValue);
        }

        public void Show(string title, string message, DialogActions actions, Sprite image, string defaultActionButton, Color backdropColor)
        {
            Open(title, message, actions, true);
        }

        public void Show(string title, string message, DialogActions buttons, string focusButton, Vector2? placement, Sprite options, bool isModal, bool? backButtonClose, Color background)
        {
            Open(title, message, buttons, isModal);
        }
    }

    /// <summary>The backdrop of a modal dialog.</summary>
    public class ModalHelper : MonoBehaviour
    {
    }
}
