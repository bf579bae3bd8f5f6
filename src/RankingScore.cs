/*
 * Holds ranking display data in two forms. RankingItems caches the rank, name and score text
 * widgets found under a row object. RankingScore wraps one ranking entry that is built either from
 * plain local values or from HSP score and user objects. Its getters prefer the HSP objects
 * whenever they are set, and scoreText formats the score with inline color tags according to the
 * board type.
 */
using UnityEngine;

/*----- RankingItems -----*/

public class RankingItems {
    private readonly GameObject _gameObject;
    private readonly SpriteText _rank;
    private readonly SpriteText _name;
    private readonly SpriteText _score;

    public RankingItems( GameObject gameObject) {
        _gameObject = gameObject;

        // Child order decides the result: a later text whose name holds the same keyword replaces
        // an earlier one, and any role with no match stays null.
        foreach (SpriteText text in gameObject.GetComponentsInChildren<SpriteText>() ) {
            // Checks run in the order Name, PTS, POS, so a name holding two keywords is assigned
            // to the first role it matches.
            if (text.name.Contains("Name")) {
                _name = text;
                continue;
            }

            if (text.name.Contains("PTS")) {
                _score = text;
                continue;
            }

            if (text.name.Contains("POS")) {
                _rank = text;
                continue;
            }
        }
    }

    public GameObject gameObject {
        get {
            return _gameObject;
        }
    }

    public SpriteText rank {
        get {
            return _rank;
        }
    }

    public SpriteText name {
        get {
            return _name;
        }
    }

    public SpriteText score {
        get {
            return _score;
        }
    }
}


/*----- RankingScore ------*/

public class RankingScore {
    // Data Containers
    public HSPScore _rankData;
    /// <summary>
    /// When these references are set, the rank, score, name and thumbnail getters read from them
    /// instead of the plain fields below.
    /// </summary>
    public PHUserData _userData;

    public double _score;
    public string _name;
    public int _rank;
    public Texture2D _thumbnail;
    
    //Local Only
    private readonly bool _player;


    // Constructors - Generic Type
    public enum eRankingScoreType {
        _ZOMBIE_RANKING_BOARD = 0,
        _ARCADE_RANKING_BOARD,
        _ARCADE_SIGN_BOARD
    }
    
    readonly eRankingScoreType _scoreType = eRankingScoreType._ZOMBIE_RANKING_BOARD;

    /// <summary>
    /// The chained constructor runs first, and then the explicit flag sets _player.
    /// </summary>
    public RankingScore(int rank, double score, string name, Texture2D thumbnail, bool isPlayer, eRankingScoreType _type):this(rank, score, name, thumbnail, _type) {
        _player = isPlayer;
    }

    /// <summary>
    /// The inline color tag put in front of scoreText; a zero or negative score uses the other tag.
    /// </summary>
    readonly string _scoreColorTag = "[#AB6A23]";

    readonly string _noScoreColorTag = "[#3D3D3D]";

    public RankingScore(int rank, double score, string name, Texture2D thumbnail, eRankingScoreType _type) {
        _rank = rank;
        _score = score;
        _name = name;
        _thumbnail = thumbnail;
        _scoreType = _type;
    }

    // Constructors - HSP Reference Type
    public RankingScore( HSPScore rankData, PHUserData user, eRankingScoreType _type, bool player):this(rankData, user, _type) {
        _player = player;
    }

    /// <summary>
    /// If either argument is null, the constructor returns early: the type stays the zombie board
    /// default, and the getters fall back to the empty plain fields.
    /// </summary>
    public RankingScore( HSPScore rankData, PHUserData user, eRankingScoreType _type) {
        if (rankData == null) {
            return;
        }

        if (user == null) {
            return;
        }

        _rankData = rankData;
        _userData = user;
        _scoreType = _type;

        // The entry counts as the player when its member number equals the signed-in member's
        // number; the four-argument overload can then override this.
        if (_rankData.GetMemberNo() == HSPHelper.Instance.myMemberNo) {
            _player = true;
        } else {
            _player = false;
        }
    }


    // RO Stands Read Only
    public int rank {
        get {
            if (_rankData != null) {
                return _rankData.GetGrade();
            }
            return _rank;
        }
    }

    public Texture2D thumbnail {
        get {
            if (_userData != null) {
                return _userData.thumbnail;
            }
            return _thumbnail;
        }
    }

    public double score {
        get {
            if (_rankData != null) {
                return _rankData.GetScore();
            }
            return _score;
        }
    }


    public string name {
        get {
            if (_userData != null) {
                return _userData._displayName;
            }
            return _name;
        }
    }

    public eRankingScoreType scoreType {
        get {
            return _scoreType;
        }
    }

    public bool isPlayer {
        get {
            return _player;
        }
    }

    public string scoreText {
        get {
// No Record in this case
            if (score <= 0) {
                // Any score of zero or less shows the no-score text, whatever the board type.
                return _noScoreColorTag + "NO SCORE";
            }

            switch (_scoreType) {
                case eRankingScoreType._ZOMBIE_RANKING_BOARD:
                    // The "##" format rounds to a whole number, so 41.6 shows as 42.
                    return _scoreColorTag + score.ToString("##");
                case eRankingScoreType._ARCADE_RANKING_BOARD:
                    // Two decimals at most, so 12.345 shows as "12.35", followed by a second color
                    // tag and the SEC suffix.
                    return _scoreColorTag + score.ToString("##.##") + "[#693700] SEC";
                case eRankingScoreType._ARCADE_SIGN_BOARD:
                    return _scoreColorTag + score.ToString("##.##");
                default:
                    break;
            }

            // Reached only for enum values not listed above, and it uses the whole-number format.
            return _scoreColorTag + score.ToString("##");
        }
    }


    public override string ToString() {
        // Rank 3, name "Kim" and score 1500 give "3. Kim - 1500".
        return string.Format("{0}. {1} - {2}", rank, name, score);
    }
}
