/*
 * Turns status reports from the update components into progress text and values on the download
 * window. The finish step also tells the window the update is complete. Any code other than OK
 * shows an error instead, whatever the component.
 */
using static Foundation;

public class UpdateMonitor : Foundation.IMonitor
{
    public UpdateMonitor()
    {
    }

    public void NotifyStatus(EComponentType type, EErrorCode code, int param)
    {
        if (EErrorCode.EERROR_CODE_OK == code)
        {
            switch (type)
            {
                case EComponentType.ECOMPONENT_TYPE_DOWNLOADER:
                    {
                        // The raw param is divided by 1000, so a param of 250 shows 0.25 progress.
                        DownLoadWindow.GetInit().SetInfo("更新进度: 1/1", param / 1000.0f);
                    }
                    break;
                case EComponentType.ECOMPONENT_TYPE_COMPARATOR:
                    {
                        DownLoadWindow.GetInit().SetInfo("文件MD5校验中......", 1);
                    }
                    break;
                case EComponentType.ECOMPONENT_TYPE_PATCHPARSER:
                    {
                        DownLoadWindow.GetInit().SetInfo("文件结构分析中......", 1);
                    }
                    break;
                case EComponentType.ECOMPONENT_TYPE_EXECUTOR:
                    {
                        DownLoadWindow.GetInit().SetInfo("执行文件更新......", 1);
                    }
                    break;
                case EComponentType.ECOMPONENT_TYPE_FINISH:
                    {
                        DownLoadWindow.GetInit().SetInfo("更新完成", 1);
                        // Only this status tells the window that the update is done.
                        DownLoadWindow.GetInit().UpdateComplete();
                    }
                    break;
                // An unknown type with an OK code is only logged, and the window is left
                // unchanged.
                default: DebugLogManager.LogError("未知的更新组件类型"); break;
            }
        }
        else
        {
            DownLoadWindow.GetInit().SetErrorInfo(code);
        }
    }
}
