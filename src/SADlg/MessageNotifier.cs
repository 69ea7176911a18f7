namespace CPDev.SADlg
{
    /// <summary>
    /// A message for the user with its kind.
    /// </summary>
    public class MessageNotifier
    {
        public enum mnType { ERROR }

        public mnType Type;
        public string Text;

        public MessageNotifier(mnType type, string text)
        {
            Type = type;
            Text = text;
        }
    }
}
