/*
 * Abstract base for a platform helper: subclasses supply banner, live view, offerwall, purchase,
 * gift and device-identity operations, and this class adds shared, lazily cached server settings
 * and a device generation check. Each setting getter reads Setting.instance on first access and
 * reuses the cached value afterwards, so Setting.instance must be loaded before any of them is
 * first read.
 */
using System;
using UnityEngine;


public abstract class HelperBase
{
	public GameObject thisObject;
	protected bool available = false;

	protected string _koccaAddress;
	protected int? _koccaPort;
	protected int? _isTestServer;

	public abstract void Init();
	public abstract void OnDisable();
	public abstract void OnApplicationResume();
	public abstract bool isAvailable();
	public abstract bool getOfferwallEnabled();

	/// <summary>
	/// 배너 광고 조정
	/// </summary>
	public abstract void ShowNewsBannerOnStart();

	/// <summary>
	/// 현재 구매 가능한 아이템의 인덱스와 프로덕트 아이디
	/// </summary>
	public abstract void AddPurchaseItem(int itemSeq, string itemID);
	public abstract void RequestProductData(int iItem);

	/// <summary>
	/// 게임 부스터만 지급 받고 나머지는 알림 창 띄워서 확인하기 때문에 게임 시작하기 전에 아무것도 물어보지 않음
	/// </summary>
	public abstract void CheckGiftItem();

	/// <summary>
	/// 오퍼월 버튼 보여주기
	/// </summary>
	public abstract void showOfferButton(bool show);

	/// <summary>
	/// 오퍼월 보여주기
	/// </summary>
	public abstract void showOfferScreen();

	/// <summary>
	/// 게시판 공지사항과 이벤트 가져오기
	/// </summary>
	public abstract void requestRalratiaGift();

	public abstract Vector2 GetLivePos();

    public abstract string getCurrentLanguage();

	public abstract int checkDevice();

	public abstract string getCSCode();
	public abstract string getDeviceUUID();

	public abstract string getAndroidID();

	public abstract string getPhoneNumber();

	public abstract void createNewsBanner();
	public abstract void showNewsBanner(bool show);
	public abstract void destoryNewsBanner();

	public abstract void createLive(int liveID, float x, float y);
	public abstract void showLive(bool show);
	public abstract void destoryLive();

	public abstract void sendProfileData(string host, ushort port, int gameID, int salesCode);

	public int koccaPort
	{
		get
		{
			// The nullable field tells "not yet read" apart from a stored value, so a configured
			// port of 0 is also cached after the first read.
			if (false == _koccaPort.HasValue)
				_koccaPort = Setting.instance.GetIntValue("/setting/ralratia/kocca_port");
			
			return _koccaPort.Value;
		}
	}

	public string koccaAddress
	{
		get
		{
			// Caching is keyed on emptiness rather than null, so an empty configured address is
			// read again from the settings on every access.
			if (string.IsNullOrEmpty(_koccaAddress))
				_koccaAddress = Setting.instance.GetStringValue("/setting/ralratia/kocca_server");
			
			return _koccaAddress;
		}
	}

	public bool isTestServer
	{
		get
		{
			if (false == _isTestServer.HasValue)
				_isTestServer = Setting.instance.GetIntValue("/setting/ralratia/is_test_server");

			// Any nonzero setting counts as a test server, so 2 gives true just as 1 does, and
			// only 0 gives false.
			return (_isTestServer.Value == 0 ? false : true);
		}
	}

	public bool IsSupportedDevice()
	{
		// Listed older generations return false. Unknown and the listed mid generations return
		// true. Any other generation is accepted unless the device model string contains "iPad".
		switch (iPhoneSettings.generation)
		{
		case iPhoneGeneration.iPhone:
		case iPhoneGeneration.iPhone3G:
		case iPhoneGeneration.iPodTouch1Gen:
		case iPhoneGeneration.iPodTouch2Gen:
		case iPhoneGeneration.iPad1Gen:
		case iPhoneGeneration.iPad2Gen:
			return false;

		// 지원하는 디바이스
		case iPhoneGeneration.Unknown:
		case iPhoneGeneration.iPhone3GS:
		case iPhoneGeneration.iPodTouch3Gen:
		case iPhoneGeneration.iPhone4:
		case iPhoneGeneration.iPodTouch4Gen:
			return true;

		// 최신 기기 대응
		default:
			// For a generation not listed above, a model string containing "iPad" gives false, and
			// any other model, such as a newer iPhone, gives true.
			return (!UnityEngine.SystemInfo.deviceModel.Contains("iPad"));
		}
	}
}
