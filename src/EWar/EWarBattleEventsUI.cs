/*
 * Fills a battle-result panel from one BattleResultDetailData: both unions' names and flags, the
 * star score, and a scroll list of log cards. Each card is wired to request a replay by battle id,
 * and when the replay arrives the statistics and map views are closed.
 */
using UnityEngine;

namespace EWar {

	[ExecuteInEditMode]
	public class EWarBattleEventsUI : MonoBehaviour {

		public EWarBattleOverview.UITitleRef title;
		public DalsaVan.InfiniteScrollView scrollView;

		public EWarBattleLogCard pfbBattleLog;

		EWarData.BattleResultDetailData mData;

		/// <summary>
		/// Stores the data and redraws at once; passing null leaves the panel untouched.
		/// </summary>
		public void Init(EWarData.BattleResultDetailData dt) {
			mData = dt;
			RefreshUI();
		}

		void Start() {
		
		}

		void OnReplayClick(string battle_id) {
			Gof.Singleton<EWarReplayManager>.Instance.StartReplay(battle_id, OnReplayReceived);
		}

		void OnReplayReceived() {
			EWarStatistics.ForceClose();
			EWarBattleMap.ForceClose();
		}
		
		void Update() {
		
		}

		void RefreshUI() {
			if (mData == null) {
				return;
			}

			gameObject.SetActive(true);
			// teams
			var team = mData.result_summary.my_union;
			title.myTeam.txtName.text = team.name;
			title.myTeam.sprFlag.spriteName = "ES" + team.flag;

			team = mData.result_summary.opp_union;
			title.oppoTeam.txtName.text = team.name;
			title.oppoTeam.sprFlag.spriteName = "ES" + team.flag;

			// Shows this side's stars first, then the opponent's, so 7 and 5 give "7-5".
			title.txtScores.text = mData.result_summary.all_win_star + "-" + mData.result_summary.opp_win_star;

			HideLogCards();
			scrollView.InitData<EWarData.OneBattleData>(mData.war_events, pfbBattleLog, OnLogCardCreated);
		}

		void OnLogCardCreated(DalsaVan.ScrollItem it) {
			var card = it as EWarBattleLogCard;
			if (null != card) {
				card.SetDlg(OnReplayClick);
			}
		}

		void HideLogCards() {
		}
	}
}
