namespace CPSim.Controls {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// This class extends the .Net framework TextBox with an autocomplete function.
    /// A ListBox is shown just below the current TextBox bounds when 
    /// characters are typed by the user.
    /// The ListBox items are filtered by the character sequence inside a list of
    /// strings passed as dependency injection by 
    /// the the property <c>Values</c>.
    /// The current value is shown as highlighted.
    /// Use the mouse double click or the <c>tab</c> or <c>enter</c> key to
    /// select the value and set it to the TextBox Text.
    /// This component is especially suited to edit a white space-separated sequence
    /// of values, since it automatically divides the Text on space. 
    /// Use the <c>SelectedValues</c> property to obtain the current list
    /// of user defined values.
    /// </summary>
    public class TextBoxWithSuggestions : TextBox {
        #region private members

        /// <summary>
        /// The popup is added to the parent's controls only on first show, so this box needs a
        /// Parent by then. _isAdded keeps it from being added twice.
        /// </summary>
        private ListBox _listBox;
        private bool _isAdded;

        private IEnumerable<String> _values;

        /// <summary>
        /// Last text the popup was built for. Key releases that leave Text unchanged, such as
        /// arrows or Esc, do nothing, and after a selection it stops the same key's KeyUp from
        /// reopening the list.
        /// </summary>
        private String _formerValue = String.Empty;

        #endregion private members

        #region c'tor

        /// <summary>
        /// C'tor intializes the UI componenets and default settings.
        /// </summary>
        public TextBoxWithSuggestions() {
            InitializeComponent();

            // Init the popup position.
            ResetListBox();
        }

        #endregion c'tor

        #region text box event handling

        #region UI initialization

        /// <summary>
        /// Initializes UI components and member variables.
        /// </summary>
        private void InitializeComponent() {
            _listBox = new ListBox();

            // Set up delegates for events.
            // 1. For the main control...
            this.KeyDown += new KeyEventHandler(this_KeyDown);
            this.KeyUp += new KeyEventHandler(this_KeyUp);
            this.LostFocus += new EventHandler(this_LostFocus);
            // 2. ...and its child
            _listBox.KeyDown += new KeyEventHandler(this_KeyDown);
            _listBox.KeyUp += new KeyEventHandler(this_KeyUp);
            _listBox.DoubleClick += new EventHandler(_listBox_DoubleClick);
        }

        #endregion UI initialization

        #region event handlers

        /// <summary>
        /// Handles the LostFocus event of the component.
        /// Closes the ListBox popup if the child component is not focused.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void this_LostFocus(object sender, EventArgs e) {
            // This is called BEFORE the the _listBox_DoubleClick
            // which is the correct order of events: reset will
            // effectively close the popup, then the double click
            // event will copy the item to the textbox.
            if (!_listBox.Focused) {
                ResetListBox();
            }
        }

        #region UI reset

        /// <summary>
        /// Shows the popup window (ListBox).
        /// </summary>
        private void ShowListBox() {
            // Add the ListBox (popup window) if not currently present.
            if (!_isAdded) {
                // Add the child to the parent control collection.
                Parent.Controls.Add(_listBox);
                // Position just below _this_.
                _listBox.Left = this.Left;
                // Left and Top are in parent coordinates because both controls share that parent.
                // The position is fixed at first show and does not follow later moves of this box.
                _listBox.Top = this.Top + this.Height;
                _isAdded = true;
            }

            // Display the popup.
            _listBox.Visible = true;
            // Keeps the popup above sibling controls that lie under the text box.
            _listBox.BringToFront();
        }

        /// <summary>
        /// Resets the popup window (ListBox).
        /// </summary>
        private void ResetListBox() {
            // Hide the popup.
            _listBox.Visible = false;
        }

        #endregion UI reset

        /// <summary>
        /// Handles the KeyUp event of this (the main) control.
        /// Calls <c>UpdateListBox</c> to update valid key input.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void this_KeyUp(object sender, KeyEventArgs e) {
            // update popup only if valid key input
            UpdateListBox();
        }

        /// <summary>
        /// Handles the KeyDown event of the main control
        /// and the child control, intercepting key presses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void this_KeyDown(object sender, KeyEventArgs e) {
            // This handler is shared with the list box, so Enter, Tab and arrows also work while
            // the list has focus.
            switch (e.KeyCode) {
                case Keys.Tab:
                case Keys.Return:
                    // A visible popup always has an item selected, because it only opens with at
                    // least one match and then selects the first. Only the last space-separated
                    // word is replaced.
                    if (_listBox.Visible) {
                        // Accept the current selection.
                        this.Text = this.Text.Substring(0, this.Text.LastIndexOf(' ') + 1) + _listBox.SelectedItem.ToString();
                        // Close the popup.
                        ResetListBox();
                        // Set the former input value 
                        // in order not to activate the
                        // popup again.
                        _formerValue = this.Text;
                        // Move cursor to end of text.
                        this.Select(this.Text.Length, 0);
                        // Handled: Do not propagate the key: 
                        // the form would call the default button
                        // or move focus on to next control.
                        e.Handled = true;
                    }
                    break;
                case Keys.Down:
                    // If something is selected (often the
                    // first item is auto-selected),
                    // move to the next/previous item.
                    // Visible property checks for empty list too.
                    if (_listBox.Visible &&
                        (_listBox.SelectedIndex < _listBox.Items.Count - 1)
                        ) {
                        _listBox.SelectedIndex++;
                    }
                    // Up and Down are consumed even when no popup is shown.
                    e.Handled = true;
                    break;
                case Keys.Up:
                    if (_listBox.Visible &&
                        (_listBox.SelectedIndex > 0)
                        ) {
                        _listBox.SelectedIndex--;
                    }
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Converts the input key into another key.
        /// This method handles the Tab key: 
        /// If the ListBox is visible, use the Tab 
        /// to select the first item.
        /// Otherwise move to the next control by focusing it.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData) {
            // Tab reaches KeyDown only when this returns true. Returning false leaves it to the
            // form for focus navigation.
            if (keyData == Keys.Tab) {
                // Focus is on _this_ - the main control:
                // if the popup is currently visible
                // let the Tab key fire.
                if (_listBox.Visible) {
                    // Tell to the framework that the key
                    // is intended for intercepting.
                    return true;
                } else {
                    return false;
                }
            } else {
                // Continue normal behaviour.
                return base.IsInputKey(keyData);
            }
        }

        /// <summary>
        /// Handles a double click on the ListBox by 
        /// copying the selected item intodthe text box
        /// and by closing the popup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _listBox_DoubleClick(object sender, EventArgs e) {
            if (_listBox.Visible) {
                // Accept the current selection.
                this.Text = this.Text.Substring(0, this.Text.LastIndexOf(' ') + 1) + _listBox.SelectedItem.ToString();
                // Close the popup.
                ResetListBox();
                // Set the former input value 
                // in order not to activate the
                // popup again.
                _formerValue = this.Text;
                // Move cursor to end of text.
                this.Select(this.Text.Length, 0);
            }
        }

        #endregion event handlers

        #region autocompletion

        /// <summary>
        /// Called when any valid key is pressed and updates the popup.
        /// </summary>
        private void UpdateListBox() {

            // Only process new inputs:
            // Ignore navigational keys (cursors, esc)
            if (this.Text == _formerValue) {
                return;
            } else {
                _formerValue = this.Text;
            }

            // The last space-separated word is matched, case-insensitively anywhere in the value,
            // e.g. "mp" matches both "Temp1" and "MPX". An empty word or null Values hides the popup.
            String match = this.Text.Substring(this.Text.LastIndexOf(' ') + 1);

            if ((_values != null) && (match.Length > 0)) {
                // List all values matching the input anywhere.
                var matches = new List<String>();
                foreach (String s in _values) {
                    if (s.IndexOf(match, StringComparison.InvariantCultureIgnoreCase) >= 0) {
                        matches.Add(s);
                    }
                }

                // Selecting the first match lets Tab or Enter accept it without using the arrows.
                if (matches.Count > 0) {
                    // Add the child to the parent control collection 
                    // if not already done.
                    ShowListBox();

                    // Interrupt events and rendering while updating the ListBox.
                    _listBox.BeginUpdate();

                    // Paired with ResumeLayout and EndUpdate below, which run on every path that
                    // reaches here.
                    _listBox.SuspendLayout();

                    // Update the ListBox.
                    // Clear the current Items collection.
                    _listBox.Items.Clear();
                    // Add every match.
                    matches.ForEach(
                        delegate(String s) { _listBox.Items.Add(s); }
                        );
                    // Set the main width.
                    _listBox.Width = this.Width;

                    // Shrink it outside of the visible area.
                    _listBox.Height = 0;
                    
                    // Set the focus on _this_ again,
                    // otherwise the cursor moves to the listbox
                    // and further inputs are swallowed by it.
                    Focus();

                    // Cannot use e.Graphics because there is no
                    // windows message (OnPaint) to override.
                    using (var gfx = _listBox.CreateGraphics()) {
                        int height = 0;
                        bool hasScrollbar = false;
                        for (int i = 0; i < _listBox.Items.Count; i++) {
                            int itemHeight = _listBox.GetItemHeight(i);
                            // At most 20 items count toward the popup height; the rest are reached
                            // by scrolling.
                            if (i < 20) {
                                // Limit auto-expanding control
                                // to visible area by testing
                                // the appended item against
                                // the parent bound.
                                if ((_listBox.Bottom + itemHeight) < Parent.ClientSize.Height) {
                                    height += itemHeight;
                                }
                            }
                            // Measure the string and test against item width.
                            var strMeasure = gfx.MeasureString(
                                (String)_listBox.Items[i] + "_",
                                _listBox.Font
                                );
                            // The appended "_" leaves a margin. Any item wider than the box turns
                            // on the horizontal scrollbar.
                            if ((int)strMeasure.Width > _listBox.Width) {
                                hasScrollbar = true;
                            }
                        }
                        // Decide about the popup width.
                        if (_listBox.HorizontalScrollbar != hasScrollbar) {
                            _listBox.HorizontalScrollbar = hasScrollbar;
                        }

                        // Make room for the horizontal scrollbar.
                        if (_listBox.HorizontalScrollbar) {
                            // The bar height is added so it does not cover the last row. The total
                            // is then clamped to the room below Top, e.g. Top 300 in a 400 px
                            // parent gives at most 100.
                            height += SystemInformation.HorizontalScrollBarHeight;
                        }
                        // Make room for the list box border; under Mono a list box too low
                        // for one whole item throws when that item is selected.
                        height += 2 * SystemInformation.Border3DSize.Height;
                        // Decide the popup height, considering the current
                        // position.
                        _listBox.Height = Math.Min(
                            height,
                            Parent.ClientSize.Height - _listBox.Top
                            );
                        
                    }

                    // Auto-select first item.
                    _listBox.SelectedIndex = 0;

                    _listBox.ResumeLayout();

                    // Resume rendering of the ListBox.
                    _listBox.EndUpdate();

                } else {
                    ResetListBox();
                }
            } else {
                ResetListBox();
            }
        }

        #endregion autocompletion

        #endregion text box event handling

        #region properties

        /// <summary>
        /// Property holding all values to match.
        /// </summary>
        public IEnumerable<String> Values {
            get {
                return _values;
            }
            set {
                _values = value;
            }
        }

        /// <summary>
        /// Property returning all space-separated strings
        /// of the current text.
        /// </summary>
        public List<String> SelectedValues {
            get {
                // Splits on single spaces only and drops empty entries, so "a  b " gives "a" and
                // "b"; tabs are not separators.
                return new List<string>(this.Text.Split(
                    new char[] { ' ' },
                    StringSplitOptions.RemoveEmptyEntries
                    ));
            }
        }

        #endregion properties
    }
}
