using UnityEngine;
using System.Collections.Generic;

public class Certificate : MonoBehaviour {
	
	public string next_scene ;
	public UIMessageBox popupDialog;
	
	/// <summary>
	/// Hides the popup before Start can show an error.
	/// </summary>
	void Awake() {
		popupDialog.endpopup_without_guieventhandler();
	}
	
	void Start () {
		
		if(HSPHelper.Instance != null)
		{
			AddListener();
			CertProcess();
		}
		else
		{
			// Without the helper, both popup buttons quit the app.
			UnknownError();
		}
	}
	
	private void UnknownError()
	{
		popupDialog.begin_without_guieventhandler(CommonAction.Quit,
				CommonAction.Quit,
				string.Empty,
				StringTable.instance.GetItem(StringTable.StringId.HSP_RESULT_CODE_UNKNOWN_ERROR),
				UIMessageBox.MessageType.OK
			);
		
	}
	
	void OnDestroy()
	{
		// The events are static, so this object must unsubscribe before it is destroyed.
		RemoveListener();
	}
	
	private void CertProcess()
	{
		HSPHelper.Instance.Login();
	}
	
	private void GotoNextStage()
	{
		Application.LoadLevel(next_scene) ;
	}
	
	protected void AddListener() {
		// HSP 계정을 사용하는 다른 앱에서 계정을 등록하려고 할 경우 호출 (IBrokerPlugin.Login() 호출로 인해 콜백이 호출되면 등록하기 다이얼로그 창이 자동 호출)
		HSPListener.onMappingToAccount += onMappingToAccount;
		
		// 로그인을 시도하고 결과를 받는다.
		// 로그인시 인증결과(IBrokerPlugin.Login으로 시도)에 따라 인증된 단말의 경우 연령 및 마켓별 사용가능게임(1회성 구매 인증 여부 등)을 리턴한다.
		HSPListener.onLogin += onLogin;
	}
	
	protected void RemoveListener() {
		HSPListener.onMappingToAccount -= onMappingToAccount;
		HSPListener.onLogin -= onLogin;
	}
	
	public void onMappingToAccount(HSPResult result)
	{
		// Continues whatever the result is.
		GotoNextStage();
	}
	
	public void onLogin(HSPResult result,  bool isPlayable)
	{
		if(result.IsSuccess())
		{
			GotoNextStage();
		}
		else
		{
			// Account is already in use
			if(result.GetCode() == 16389)
			{
				// Logs in again, with no retry limit, for as long as this code comes back.
				HSPHelper.Instance.Login();
				return;
			}			
			string msg = HSPHelper.Instance.HSPErrorHandling(result.GetCode());
			
			// Every other failure ends in a popup whose buttons quit.
			UIMessageBox.instance.begin_without_guieventhandler(CommonAction.Quit,
					CommonAction.Quit,
					string.Empty,
					msg,
					UIMessageBox.MessageType.OK
				);
		}
	}
	
}
