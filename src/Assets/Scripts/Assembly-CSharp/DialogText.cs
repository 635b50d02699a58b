/// <summary>
/// One dialog line, with speaker, listener, their feeling values and text.
/// </summary>
public class DialogText
{
    public int nTxtID;
    public int nSpeaker;
    public int nSpeakerFeeling;
    public int nListener;
    public int nListenerFeeling;
    public string strText = string.Empty;
}
