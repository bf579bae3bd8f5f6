/*
 * Fills one ranking row with name, rank and score text, then attaches a medal chosen by rank and,
 * on the player's own row, a highlight background.
 */
using UnityEngine;

public class RankItem : MonoBehaviour{

	public GameObject _selfBackground;
	public SpriteTextHelper _name;
	public SpriteTextHelper _rank;
	public SpriteTextHelper _score;
	
	public void setRankItem(RankingScore rankdata){
		_name.setText(rankdata.name);
		_rank.setText(rankdata.rank.ToString());
		_score.setText(rankdata.scoreText);
		
		GameObject icon = Constants.instance.GetMedal(rankdata.rank, true);
		CommonAction.CreateGameObjectAndAttach(icon, this.transform);
		if(rankdata.isPlayer == true)
			CommonAction.CreateGameObjectAndAttach(_selfBackground, this.transform);
	}
}
