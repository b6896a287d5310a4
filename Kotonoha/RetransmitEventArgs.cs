/*
 * Bundles one ChatLog.ResotLine with the two flags isSentLog and isSelected, each set straight
 * from its constructor argument.
 */
namespace Kotonoha
{
    class RetransmitEventArgs
    {
        public ChatLog.ResotLine resotLine;
        public bool isSentLog;
        public bool isSelected;
        public RetransmitEventArgs(ChatLog.ResotLine _resotLine, bool _isSentLog, bool _isSelected)
        {
            resotLine = _resotLine;
            isSentLog = _isSentLog;
            isSelected = _isSelected;
        }
    }
}
