/*
 * Base for the popup message flows. The constructor registers four display states on a private
 * state machine, all bound to the UILineMessage singleton, and fills _textForm with the
 * string-table ids for the chosen message type. Subclasses override Begin and the OK, Done, Close
 * and progress hooks, switching the state machine and setting texts from _textForm. For app-link
 * types the constructor also prepares sendString, the formatted text a subclass later sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineMessage
{
    public enum eLineMessageType
    {
        SEND_RANKUP_MESSAGE,          
        SEND_INVITE_MESSAGE,          
        SEND_FRIENDPOWER_MESSAGE,     
        RECV_FRIENDPOWER_MESSAGE,     
        RECVALL_FRIENDPOWER_MESSAGE,  
        SEND_PARTICIPATE_LEAGUE_MESSAGE
    }

    protected enum eFormType
    {
        Title, Text, Progress, Complete, Failed, AppLink_Text
    }
	
	protected MessageStateMachine _stateMachine;
	protected Dictionary<eFormType, StringTable.StringId> _textForm;
	
	protected string sendString;
	protected PHUserData _me;
	protected PHUserData _friend;
	
	protected HSPResult _tempResult;
	
	public LineMessage(PHUserData me,PHUserData friend, eLineMessageType _msgType)
	{
		_stateMachine = new MessageStateMachine();
		
		// 상태 사전 등록
		_stateMachine.InputState(new NormalMessage(UILineMessage.Instance));
		_stateMachine.InputState(new OKMessage(UILineMessage.Instance));
		_stateMachine.InputState(new OKCancelMessage(UILineMessage.Instance));
		_stateMachine.InputState(new ProgressMessage(UILineMessage.Instance));
		
		_me = me;
		_friend = friend;
		
		_textForm = new Dictionary<eFormType, StringTable.StringId>();
		registerMessageType(_msgType);
	}
	
	/// <summary>
	/// These default hooks do nothing; each subclass overrides the ones its flow needs.
	/// </summary>
	public virtual void Begin(){}
	
    public virtual void OnOK() { }

    public virtual void OnDone() { }

    public virtual void OnClose() { }
	
	public virtual void OnProgressSuccess(){}
	
	public virtual void OnProgressFailed(){}



    /// <summary>
    /// Builds each id name as prefix plus type part plus form name, e.g. SEND_RANKUP_MESSAGE with
    /// Text gives LineMessage_RankupMessage_Text, then parses it into StringTable.StringId. Both
    /// receive types share the RecvFriendPower_ names.
    /// </summary>
    protected void registerMessageType(eLineMessageType _type)
    {
        string baseStr = "LineMessage_";
        eFormType[] formtypes = { eFormType.Title, eFormType.Text, eFormType.Progress, eFormType.Complete, eFormType.Failed, eFormType.AppLink_Text };

        switch (_type)
        {
            case eLineMessageType.SEND_INVITE_MESSAGE: baseStr += "SendInvite_"; break;
            case eLineMessageType.SEND_FRIENDPOWER_MESSAGE: baseStr += "SendFriendPower_"; break;
            case eLineMessageType.SEND_RANKUP_MESSAGE: baseStr += "RankupMessage_"; break;
            case eLineMessageType.SEND_PARTICIPATE_LEAGUE_MESSAGE: baseStr += "ParticipateLeague_"; break;
            case eLineMessageType.RECV_FRIENDPOWER_MESSAGE:
            case eLineMessageType.RECVALL_FRIENDPOWER_MESSAGE: baseStr += "RecvFriendPower_"; break;
        }

        _textForm.Clear();
        // Any exception in the block, including a name with no matching id from Enum.Parse or a
        // failure while formatting sendString, records StringId.Null for that form, so each of the
        // six forms gets an entry.
        foreach (eFormType formType in formtypes)
        {
            try
            {
                string enumStr = baseStr + formType.ToString();
                StringTable.StringId stringId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), enumStr);
                
                // Only the app-link text forms of the invite, rank-up and league types fill
                // sendString; rank-up inserts the player's display name, and league inserts the
                // league name and then the player's name.
                switch (stringId)
                {
                    case StringTable.StringId.LineMessage_SendInvite_AppLink_Text:
                        sendString = StringTable.instance.GetItem(stringId);
                        break;
                    case StringTable.StringId.LineMessage_RankupMessage_AppLink_Text:
                        sendString = string.Format(StringTable.instance.GetItem(stringId), _me._displayName);
                        break;
                    case StringTable.StringId.LineMessage_ParticipateLeague_AppLink_Text:
                        sendString = string.Format(StringTable.instance.GetItem(stringId),
                            GameManager.leagueManager.leagueInfo.displayName,
                            _me._displayName);
                        break;
                }
                _textForm.Add(formType, stringId);
            }
            catch (System.Exception) { _textForm.Add(formType, StringTable.StringId.Null); }
        }
    }
}
