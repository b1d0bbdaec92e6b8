/*
 * Drives the battle HUD: health and shield readouts, the enemy attack panel, the score counter,
 * game over and the footer slide back to a menu. Enemy hits enter through updateAttack, which
 * combines the hit with BarController's shield count and either sends the overflow to healthUpadte
 * or plays the shield-break sequence. Health exists only as the integer in healthText and is
 * parsed on every change, so that text must stay numeric. The class expects LevelController,
 * BarController, AudioControl, SaveState and GameOver on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Script.Footer;
using Assets.Script.SaveStae;
using Assets.Script.gameOver;

namespace Assets.Script
{
    public class UIControl : MonoBehaviour
    {
        //text
        public TextMeshProUGUI sheilBarText; 
        public TextMeshProUGUI enimeText; 
        public TextMeshProUGUI healthText; 
        public GameObject enimeAttackPanel;
        /// <summary>
        /// Original scale of enemy panel child 2, cached in Start so each attack can grow it back
        /// to this size after zeroing it.
        /// </summary>
        private Vector3 enimeScale; 
        /// <summary>
        /// Static, so the last finished score stays readable from other classes; Start resets it to
        /// 0.
        /// </summary>
        public static int scoreInt=0;
        public Text score;
        [Header("Sheild Break")]
        public GameObject sheild;
        public GameObject sheildLastPostion;
        public GameObject sheildPart1; 
        public GameObject sheildPart2; 
        public GameObject sheildPart3; 
        public GameObject allSheild;
        /// <summary>
        /// These three are cached in Start; the shield-break and health tweens move and scale these
        /// objects and later set them back to these values.
        /// </summary>
        private Vector3 allSheildPostion;
        private Vector3 allSheildScale;
        private Vector3 healthTextScale;
        //loading Screen
        [Header("Loading Game Object")]
        public GameObject loading;
        //gameOver ui
        [Header("Gameover Canvas")]
        public GameObject gameOverCanvas;

        [Header("footer")]
        public GameObject footer;
      
        void Start()
        {
            scoreInt = 0;
            gameOverCanvas.SetActive(false);
             enimeScale = enimeAttackPanel.transform.GetChild(2).transform.localScale;
             healthTextScale = healthText.transform.localScale;
            allSheildPostion = allSheild.transform.position;
            allSheildScale = allSheild.transform.localScale;

            sheild.SetActive(false);
            sheilBarText.text=this.GetComponent<LevelController>().getSheildMaxValue()+string.Empty;
            enimeAttackPanel.SetActive(false);
        }

        public void healthUpadte(int value,float time)
        {
            // Three cases on the resulting health: zero or below ends the game, 1 to 99 is applied
            // after a delay, and 100 or more is capped at 100 at once. For example, 95 with value
            // 10 gives 105, so the text becomes 100 with a blue flash.
            if(int.Parse(healthText.text)+value <= 0)
            {
                StartCoroutine(gameOver(time));
            }
            else if (int.Parse(healthText.text) + value < 100)
            {
                StartCoroutine(healthValueUpdate( time,  value));
                
                
            }
            else 
            {
                
                
                // On completion the scale is set back to the value cached in Start, and the colour
                // snaps to white once the blue fade ends.
                healthText.transform.DOPunchScale(healthText.transform.localScale*2, time+2, 1, 0f).OnComplete(()=>
                {
                    healthText.transform.localScale=healthTextScale;
                });
                healthText.DOColor(Color.blue, time+2).OnComplete(()=>
                {
                    healthText.DOColor(Color.white, 0);
                });

                healthText.text=100+string.Empty;
            }
        }

        IEnumerator healthValueUpdate(float time, int value )
        {
            // The change lands one second after the given delay; a positive value flashes blue,
            // while zero or a negative value flashes red.
            yield return new WaitForSeconds(time+1);
           
                healthText.text=int.Parse(healthText.text)+value +string.Empty;
                
                healthText.transform.DOPunchScale(healthText.transform.localScale*2, 1, 1, 0f).OnComplete(()=>
                {
                    healthText.transform.localScale=healthTextScale;
                });
            if(value>0)
            {
                healthText.DOColor(Color.blue, 2).OnComplete(()=>
                {
                    healthText.DOColor(Color.white, 0);
                });

            }
            else
            {
               healthText.DOColor(Color.red, 2).OnComplete(()=>
                {
                    healthText.DOColor(Color.white, 0);
                }); 

            }

        }

        public void updateAttack(int enimeAttackValue,float time)
        {
            int sheild =this.GetComponent<BarController>().getSheildCount();
            // The shield count is added to the attack value. For example, shield 3 with an attack
            // of -5 gives -2: the bar is refreshed, health drops by 2 and the unshielded animation
            // plays. A sum of 0 or more goes to sheildBreak as the leftover bar value.
            int Attack =enimeAttackValue+sheild;
            if(Attack <0)
            {
                this.GetComponent<BarController>().sheildRefresh();
                healthUpadte(Attack,time);
                StartCoroutine(enimeAttack(time, false)); 
                

            }
            else
            {
                StartCoroutine(sheildBreak(time,Attack));
                
                
            }
        }

        IEnumerator enimeAttack(float time,bool sheildEnable)
        {
            // Every child is hidden first so only the pieces this attack needs become visible;
            // child 2 then grows from zero to its cached scale over 0.7 s and shrinks back.
            foreach(Transform sprite in enimeAttackPanel.transform)
            {
                 sprite.gameObject.SetActive(false);

            }
            enimeAttackPanel.SetActive(true);
            enimeAttackPanel.transform.GetChild(2).transform.localScale=new Vector3(0, 0, 0);
            yield return new WaitForSeconds(time);
            enimeAttackPanel.transform.GetChild(2).gameObject.SetActive(true);
            
            
             enimeAttackPanel.transform.GetChild(2).transform.DOScale(enimeScale, 0.7f).OnComplete(()=>
            {
               
                enimeAttackPanel.transform.GetChild(2).transform.DOScale(new Vector3(0, 0, 0),0.3f);
            }); 

             yield return new WaitForSeconds(0.5f);
            Debug.Log("camera");
            // Children 0 and 1 and the attack sound appear only for an unshielded hit; the
            // shielded path shows just child 2 and the camera shake.
            if(!sheildEnable)
            {
                 yield return new WaitForSeconds(0.5f);
            enimeAttackPanel.transform.GetChild(1).transform.gameObject.SetActive(true);
             enimeAttackPanel.transform.GetChild(0).transform.gameObject.SetActive(true);
             this.GetComponent<AudioController.AudioControl>().enimeAttackPlay();
            }
             Camera.main.DOShakePosition(1, 5, 5,10,true);
             yield return new WaitForSeconds(1.5f);
            enimeAttackPanel.transform.GetChild(2).transform.DOScale(enimeScale, 0.01f);
            enimeAttackPanel.SetActive(false);

           
        }

        public void sheildBarTextUpdate(int maxvalue)
        {
            sheilBarText.text=string.Empty+maxvalue;
        }

        IEnumerator sheildBreak( float time, int defence)
        {
           // The attack animation runs in parallel; the shield reacts 2 + (time - 1.5) = time +
           // 0.5 seconds in, the same moment enimeAttack reaches its camera shake.
           StartCoroutine(enimeAttack(time, true)); 

           yield return new WaitForSeconds(2);
            sheild.SetActive(true);
            // A previous break moved the shield, scaled it by 6 and faded it out, so its start
            // position, scale and alpha are restored here.
            allSheild.transform.position=allSheildPostion;
            allSheild.transform.localScale=allSheildScale;
            allSheild.GetComponent<Image>().DOFade(1, 0);
            allSheild.SetActive(false);
        
           
            sheildPart1.GetComponent<Image>().DOFade(0, 0);
            sheildPart2.GetComponent<Image>().DOFade(0, 0);
            sheildPart3.GetComponent<Image>().DOFade(0, 0);
            
            yield return new WaitForSeconds(time-1.5f); 
            this.GetComponent<AudioController.AudioControl>().sheildPitchPlay();
            this.GetComponent<BarController>().sheildRefresh();
            // The bar is refreshed and then set to the leftover defence out of the level maximum.
            this.GetComponent<BarController>().sheildBarUpdate(defence,this.GetComponent<LevelController>().getSheildMaxValue());
            
            allSheild.SetActive(true);
            sheildPart1.GetComponent<Image>().DOFade(1, 0.3f);
            sheildPart2.GetComponent<Image>().DOFade(1, 0.3f);
            sheildPart3.GetComponent<Image>().DOFade(1, 0.3f);
             // The shield flies to sheildLastPostion raised by 20% of that point's own y, so a
             // target at y 500 ends at y 600, while growing sixfold; the next break undoes these
             // changes.
             allSheild.transform.DOMove(new Vector3( sheildLastPostion.transform.position.x,sheildLastPostion.transform.position.y+sheildLastPostion.transform.position.y*0.2f,sheildLastPostion.transform.position.z), 0.5f, true);

             allSheild.transform.DOScale(allSheild.transform.localScale*6, 1);
            yield return new WaitForSeconds(1.4f); 
            allSheild.GetComponent<Image>().DOFade(0, 0.3f);
            
            sheild.SetActive(true);
            sheildPart1.SetActive(true);
            sheildPart2.SetActive(true);
            sheildPart3.SetActive(true);
            yield return new WaitForSeconds(0.3f); 
            
            // Each part punches outward in its own direction, left-up, right-up and down, while
            // fading out over 0.7 s.
            sheildPart1.transform.DOPunchPosition(new Vector3(-10, 10, 0), 1.5f,1,1,false).SetEase(Ease.OutQuart);
            sheildPart2.transform.DOPunchPosition(new Vector3(10, 10, 0), 1.5f,1,1,false).SetEase(Ease.OutQuart);
            sheildPart3.transform.DOPunchPosition(new Vector3(0, -10,0 ), 1.5f,1,1,false).SetEase(Ease.OutQuart);
            sheildPart1.GetComponent<Image>().DOFade(0, 0.7f);
            sheildPart2.GetComponent<Image>().DOFade(0, 0.7f);
            sheildPart3.GetComponent<Image>().DOFade(0, 0.7f);
       
        }

        

        public void enimeTextUpdate(int maxvalue)
        {
            enimeText.text=string.Empty+this.GetComponent<LevelController>().getEnimeValue();
        }

        public void mainMenuButtonClicked(string scene)
        {
             if(AudioController.AudioControl.sound)
            {
                this.GetComponent<AudioController.AudioControl>().gunShootPlay();
            }
            // Child 0 is placed at the loading screen's end position while still inactive, then
            // shown and slid to the start object at z -1050 over one second; the scene name
            // reaches SaveState only once that slide finishes.
            foreach(Transform child in footer.transform)
            {
                
                child.gameObject.SetActive(false);
            }
            footer.transform.GetChild(0).gameObject.SetActive(false);
            footer.transform.GetChild(0).gameObject.transform.position=loading.GetComponent<FooterViewController>().endPostion.transform.position;
            footer.transform.GetChild(0).gameObject.SetActive(true);
            footer.transform.GetChild(0).gameObject.transform.DOMove(new Vector3 (
              loading.GetComponent<FooterViewController>().startMoveObject.transform.position.x,
              loading.GetComponent<FooterViewController>().startMoveObject.transform.position.y,
              -1050
            ),1,true).OnComplete(()=>
            {
                this.GetComponent<SaveState>().saveState(scene);
            });
            
             
        }
         public void tutorailMainMenuButtonClicked(string scene)
        {
            SceneManager.LoadScene(scene);
        
             
        }
        public void setHealthtext(string text)
        {
            healthText.text=text;
        }

        public void scoreUpdateText(int gameScore,int value)
        {
            StartCoroutine(scoreUpdateTime(gameScore, value));
        }

        IEnumerator scoreUpdateTime(int gameScore, int value)
        {
            Debug.Log(gameScore+ " " + value+"dasdasdas");
            int count = gameScore + value;
            while (gameScore < count) {
                // Steps are spaced 0.5 / value seconds apart so any gain takes about half a
                // second; value 10 gives ten steps of 0.05 s. A value of 0 or less skips the loop
                // and only rereads the label.
                yield return new WaitForSeconds(0.5f/value);
                gameScore++;
                score.text = gameScore + string.Empty; 
            }
            scoreInt=int.Parse(score.text);
        }
        IEnumerator gameOver(float time)
        {
            yield return new WaitForSeconds(time+2);
            gameOverCanvas.SetActive(true);
            this.GetComponent<GameOver>().gameOverView();

        }
    }

    
}
