/*
 * Renders one battle-log row: the same OneBattleData fills a player row and an opponent row, with
 * the opponent's attack flag inverted so only one side shows attack visuals. A replay click
 * forwards the battle id to a delegate that the owning list sets.
 */
using System.Collections.Generic;
using UnityEngine;

using DalsaVan;

namespace EWar {

	public class EWarBattleLogCard : ScrollItem {
	
		[System.Serializable]
		public class UIPlayerRef {
			public UISprite atkIcon;
			public UISprite sprFlag;
			
			public UILabel txtName;
			public UILabel txtRate;

			public List<GameObject> stars;

			/// <summary>
			/// Only the attacking row shows stars, one per earned star up to the number of star
			/// objects; the defending row clears its rate text.
			/// </summary>
			public void RefreshUI(bool is_atk, string rate, int star, EWarData.BattlePlayerData dt) {
				atkIcon.spriteName = GetSpriteName(is_atk, star);
				atkIcon.MakePixelPerfect();

				txtName.text = dt.index + ". " + dt.nickname;
				txtRate.text = rate + "%";

				sprFlag.spriteName = "ES" + dt.flag;

				HideStars();
				if (is_atk) {
					for (int i = 0; i < stars.Count; ++i) {
						if (i < star) {
							stars[i].SetActive(true);
						}
					}
				}
				else {
					txtRate.text = string.Empty;
				}
			}

			/// <summary>
			/// Stars above zero mean the attacker won, so 2 stars give the attacker the attack-win
			/// icon and the defender the defend-lose icon.
			/// </summary>
			string GetSpriteName(bool is_atk, int star) {
				string str = AtkSprites[0];
				if (is_atk) {
					if (0 < star) {
						str = AtkSprites[0];
					}
					else {
						str = AtkSprites[1];
					}
				}
				else {
					if (0 < star) {
						str = DefSprites[1];
					}
					else {
						str = DefSprites[0];
					}
				}
				return str;
			}

			void HideStars() {
				foreach (var eitem in stars) {
					eitem.SetActive(false);
				}
			}
		}

		public UIPlayerRef uiPlayer;
		public UIPlayerRef uiOppo;

		public UIButton btnReplay;

		static string[] AtkSprites = new string[] { "GWarIconAtkWin", "GWarIconAtkLose" };
		static string[] DefSprites = new string[] { "GWarIconDefWin", "GWarIconDefLose" };

		EWarData.OneBattleData mData;
		System.Action<string> mDlg;

		public override void Init (object dt, int idx) {
			base.Init (dt, idx);

			mData = dt as EWarData.OneBattleData;
			RefreshUI();
		}

		public void SetDlg(System.Action<string> dlg) {
			mDlg = dlg;
		}

		public void OnReplayClick() {
			// Ignores clicks when no data is bound or the replay flag is zero or below.
			if (null == mData || 0 >= mData.is_replay_available) {
				return;
			}
			if (null != mDlg) {
				mDlg(mData.battle_id);
			}
		}

		public void RefreshUI() {
			if (null == mData) {
				return;
			}
			bool self_is_atk = 0 < mData.is_atk ? true : false;
			uiPlayer.RefreshUI(self_is_atk, mData.rate, mData.star, mData.buddy);
			uiOppo.RefreshUI(!self_is_atk, mData.rate, mData.star, mData.opp);
		}
	}
}
