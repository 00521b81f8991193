/*
 * Copies the references of a ContentWaitingPanel on the same GameObject into ScreenManager's
 * shared waitingPanel, and hands the shared panel's syncTime to the content's timer. A
 * ContentWaitingPanel must sit on this object, or GetComponent returns null.
 */
namespace CytaLor
{
    public class ImportParentForWaitingPanel : ImportToParentHelper
    {
        public override void SetReference()
        {
            ContentWaitingPanel content = GetComponent<ContentWaitingPanel>();
            ScreenManager.getInst().waitingPanel.waitingPlayerObjects = content.waitingPlayerObjects;
            ScreenManager.getInst().waitingPanel.countTime = content.countTime;
            ScreenManager.getInst().waitingPanel.lbMoney = content.lbMoney;
            ScreenManager.getInst().waitingPanel.iconSearch = content.iconSearch;
            ScreenManager.getInst().waitingPanel.iconViewer = content.iconViewer;
            ScreenManager.getInst().waitingPanel.roomText = content.roomText;
            // This assignment runs the other way, from the shared panel into the content. btnClose
            // is not copied, so the content keeps its own listener.
            content.countTime.syncTime = ScreenManager.getInst().waitingPanel.syncTime;
        }
    }
}
