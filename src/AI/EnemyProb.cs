/*
 * Scores the current game state as one float: the level, the enemy, sword and health objects under
 * the ObjectController's parent, the health shown in the UI, and the shield and bullet counts from
 * sibling components are each weighted and summed. enemyProb refreshes the counts through
 * probCounter before using them, and the score stays zero once six or more enemies exist.
 */
using Assets.Script.Objects;
using UnityEngine;

namespace Assets.Script.AI
{
    public class EnemyProb : MonoBehaviour
    {
        int level;
        int enemy;
        int healthValue;
        int sheildCount;
        int bulletCount;
        int swordCount;
        int healthCount;
        
        public float enemyProb()
        {
            level = LevelController.level;
            var probFactor = 0.0f;
            this.sheildCount = GetComponent<BarController>().getSheildCount();
            this.bulletCount = GetComponent<BulletContontroller>().getBulletCount();
            var maxsheidvalue= GetComponent<LevelController>().getSheildMaxValue();
            // Must run before the formula, which reads the enemy, sword and health counts it sets.
            probCounter();
            // Six or more enemies skips the sum, so 0 is returned.
            if (enemy < 6) {
                // Fewer enemies raise the score, e.g. level 2 with 3 enemies gives 3.4 + 10 before
                // the other terms; int.Parse throws if the health text is not an integer.
                probFactor = (level * 17f / 10f) + ((6 - enemy) * 20f / 6f) + (
                            int.Parse(GetComponent<UIControl>().healthText.text) * 20f / 100f) +
                            (this.sheildCount * 6f / maxsheidvalue) + (this.bulletCount * 7f / 6f) + (this.healthCount*5f/10f)+(this.swordCount*12f/10f);
            }

            return probFactor;
        }

        void probCounter()
        {
              // Counts are reset here so repeated calls don't accumulate.
              enemy = 0;  
              swordCount = 0;  
              healthCount = 0;
            foreach (Transform child in GetComponent<ObjectController>().parent.transform)
            {
                MainObject group = child.GetComponent<MainObject>();
                if (group.name == ObjectNames.enime)
                {
                    enemy++;
                }
                else if (group.name == ObjectNames.sword) {
                    swordCount++;
                } else if (group.name == ObjectNames.health) {
                    healthCount++;
                }
            }
        }
    }
}
