// Stand-in for the HSP SDK's HSPProfile: a member's public profile (number, nickname, picture).
using System.Collections.Generic;

public class HSPProfile
{
	/// <summary>The picture address the platform gives a member who has no picture.</summary>
	public const string NO_IMAGE_URL = "http://images.example/404";

	public delegate void LoadProfilesCB(List<HSPProfile> profiles, HSPResult result);

	readonly long _memberNo;
	readonly string _nickname;
	readonly string _imageUrl;
	readonly string _smallImageUrl;

	internal HSPProfile(long memberNo, string nickname, string imageUrl, string smallImageUrl)
	{
		_memberNo = memberNo;
		_nickname = nickname;
		_imageUrl = imageUrl;
		_smallImageUrl = smallImageUrl;
	}

	public long GetMemberNo() { return _memberNo; }
	public string GetNickname() { return _nickname; }
	public string GetProfileImageURL(bool small) { return small ? _smallImageUrl : _imageUrl; }

	/// <summary>The profiles of the given members, in the same order; fails if one is not a member the platform knows.</summary>
	public static void LoadProfiles(List<long> memberNos, LoadProfilesCB cb)
	{
		List<long> nos = new List<long>(memberNos);
		HSPCallbackQueue.Post(delegate
		{
			List<HSPProfile> profiles = new List<HSPProfile>();
			foreach (long no in nos)
			{
				HSPProfile p = HSPStandIn.FindProfile(no);
				if (null == p)
				{
					cb(new List<HSPProfile>(), new HSPResult(HSPResult.UNKNOWN_MEMBER, "member " + no));
					return;
				}
				profiles.Add(p);
			}
			cb(profiles, new HSPResult(HSPResult.SUCCESS));
		});
	}
}
