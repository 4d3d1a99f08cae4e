/*
 * Lists the members chosen for union war. Open instantiates the panel and calls InitMembers.
 * InitMembers clones the card template once per member beside the template, numbers the cards from
 * 1 and repositions the grid. Start then hides the template itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarSelectedMembers : MonoBehaviour
    {
        public EWarMemberCard pfbCard;
        public UIGrid memberGrid;
        public UISprite sprEIcon;
        public UILabel txtNickname;
        public UIButton btnSignUp;

        public static void Open(Transform root,List<GuildMemberDetailData> members)
        {
            EWarSelectedMembers prefab = PrefabAssets.Instance.ewarPfbs.pfbSelectedMembers;
            EWarSelectedMembers obj = Instantiate(prefab) as EWarSelectedMembers;
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.InitMembers(members);
        }

        void Start()
        {
            if (!Application.isPlaying) return;

            // Start runs after InitMembers has been called from Open. The clones were activated
            // explicitly, so hiding the template does not hide them.
            pfbCard.gameObject.SetActive(false);
        }

        void Update()
        {

        }

        public void OnClosedClick()
        {
            GameObject.Destroy(gameObject);
        }

        void InitMembers(List<GuildMemberDetailData> members)
        {
            int n = 0;
            foreach (var mem in members)
            {
                n++;
                var member = (Instantiate(pfbCard) as EWarMemberCard).gameObject.GetComponent<EWarMemberCard>();
                // Each clone shares the template's parent, so it becomes a child of the same grid.
                member.transform.SetParent(pfbCard.transform.parent);
                member.transform.localPosition = Vector3.zero;
                member.transform.localScale = Vector3.one;
                member.InitData(mem, n);
                member.gameObject.SetActive(true);
            }
            // The grid is repositioned once after all cards are added; for example, 3 members give
            // cards numbered 1 to 3.
            memberGrid.Reposition();
        }
    }
}
