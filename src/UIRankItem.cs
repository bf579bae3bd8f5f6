/*
 * Row that shows a rank, score, name and icon and switches from an old ranking to a new one.
 * SetData stores both and displays the old values; OnAnimationEnd then displays the new values.
 */
using UnityEngine;

	public class UIRankItem : MonoBehaviour {

		public enum	RANK_ANIMATION
		{
			RANK_UP,
			RANK_DOWN
		}

		/// <summary>
		/// A value type whose fields are set only by the constructor and read through getters.
		/// </summary>
		public struct rank_data {
			int			_rank;
			int			_score;
			string		_name;
			Texture2D	_icon;

			public rank_data( int rank, int score, string name, Texture2D icon)
			{
				_rank = rank;
				_score = score;
				_name = name;
				_icon = icon;
			}

			public int			Rank{ get{ return _rank; } }
			public int			Score{ get{ return _score; } }
			public string		Name{ get{ return _name; } }
			public Texture2D	Icon{ get{ return _icon; } }
		};

		public SpriteText 	_rank = null;
		public SpriteText	_score = null;
		public SpriteText	_name = null;
		public Renderer		_icon = null;

		protected rank_data old_rank;
		protected rank_data new_rank;
	
		public void SetData( rank_data _old, rank_data _new )
		{
			old_rank = _old;
			new_rank = _new;
			// The new ranking is held back until OnAnimationEnd.
			show( old_rank );
		}

		private void show( rank_data d )
		{
			_rank.Text = d.Rank.ToString();
			_score.Text = d.Score.ToString();
			_name.Text = d.Name;
			// Reading material gives the renderer its own material instance, so the texture change
			// affects only this row.
			_icon.material.mainTexture = d.Icon;
		}

		public void PlayAnimation( RANK_ANIMATION type )
		{
			switch( type )
			{
			case RANK_ANIMATION.RANK_DOWN:
				break;
			case RANK_ANIMATION.RANK_UP:
				break;
			}
		}

		public void OnAnimationEnd()
		{
			show(new_rank);
		}
	}
