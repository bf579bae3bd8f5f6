// Stand-in for the HSP SDK's HSPScore: one member's row on a ranking board (score and grade, 1 = first).
public class HSPScore
{
	readonly long _memberNo;
	readonly double _score;
	readonly int _grade;

	internal HSPScore(long memberNo, double score, int grade)
	{
		_memberNo = memberNo;
		_score = score;
		_grade = grade;
	}

	public long GetMemberNo() { return _memberNo; }
	public double GetScore() { return _score; }
	/// <summary>The rank on the board, 1 for the best; 0 for a member with no score there.</summary>
	public int GetGrade() { return _grade; }
}
