/*
 * Shows one leaderboard row. AssignValue writes the name, rank and score text and passes the id to
 * the picture loader, which fetches that Facebook profile image.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace GarleLin
{
    public class LeaderboardItem : MonoBehaviour
    {
        [SerializeField]
        private ProfilePictureLoader picLoader;
        [SerializeField]
        private TextMeshProUGUI name;
        [SerializeField]
        private TextMeshProUGUI rank;
        [SerializeField]
        private TextMeshProUGUI score;

        protected string fbId;

        public void AssignValue(string fbId, string name, string rank, string score)
        {
            this.name.text = name;
            // The rank label is optional. When it is unassigned, the rank text is dropped.
            if(this.rank != null)
                this.rank.text = rank;

            this.score.text = score;
            picLoader.Load (fbId);

        }
    }
}
