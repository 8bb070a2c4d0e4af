/*
 * Skill button that charges over _time seconds and then toggles its effect on the whole team:
 * player 1 maps to the Pepas family and any other value to the dolphins. While the skill is
 * active, a particle system loops around the button's edge. Buttons register in a static list so
 * that players can reset them by player and effect through ResetSkill.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Random = UnityEngine.Random;

using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts.Game.Ui
{
    public class UiSkillButton : MonoBehaviour
    {
        public Image SkillImage;
        public Button SkillButton;
        public ParticleSystem ParticleSystem;
        public Ball.Efects Efect;
        public int Player;

        [SerializeField]
        private float _time;

        private bool _isSelecteble;
        private bool _isActive;
        /// <summary>
        /// Shared by all buttons; the OnDestroy of any button clears the whole list.
        /// </summary>
        private static readonly List<UiSkillButton> Buttons = new List<UiSkillButton>();

        private void Awake()
        {
            Buttons.Add(this);
        }
        public void OnDestroy()
        {
            Buttons.Clear();
        }

        private void Start()
        {
            Reset();
        }

        private void Reset()
        {
            SkillButton.interactable = false;
            SkillImage.fillAmount = 0;
            StartCoroutine(_Timer());
            _sequence.Kill();
            ParticleSystem.Stop();
        }

        /// <summary>
        /// Expects at most one button per player and effect; SingleOrDefault throws when two match.
        /// </summary>
        public static void ResetSkill(int player, Ball.Efects efect)
        {
            UiSkillButton button = Buttons.SingleOrDefault(b => b.Player == player && efect == b.Efect);
            button.Reset();
            button._isActive = false;
        }

        public void Enable()
        {
            // Clicks are ignored until the first charge has finished.
            if (!_isSelecteble)
                return;

            if (_isActive)
            {
                _isActive = !_isActive;
                _sequence.Kill();
                ParticleSystem.Stop();
                if (Player == 1)
                {
                    PepasFamilyMember.RemoveSkill(Efect);
                }
                else
                {
                    DolphinsFamilyMember.RemoveSkill(Efect);
                }
            }
            else
            {
                _isActive = !_isActive;
                ParticleSystem.Play();
                if (Player == 1)
                {
                    PepasFamilyMember.AddSkill(Efect);
                }
                else
                {
                    DolphinsFamilyMember.AddSkill(Efect);
                }
                // The particle travels the rectangle (-79,-69), (-79,69), (79,69), (79,-69) and
                // back, one second per side, so a lap takes four seconds; SetLoops(-1) repeats it
                // until the sequence is killed.
                ParticleSystem.transform.localPosition = new Vector3(-79.0f, -69.0f);
                _sequence = DOTween.Sequence();

                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(-79.0f, 69.0f), 1));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(79.0f, 69.0f), 1));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(79.0f, -69.0f), 1));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(-79f, -69.0f), 1));

                _sequence.SetLoops(-1);
            }



        }

        IEnumerator _Timer()
        {
            float startTime = Time.time;
            float time = startTime + _time;
            while (Time.time < time)
            {
                // Fill grows linearly from 0 to 1: with _time 5, after 2 seconds it is 1/5 × 2 =
                // 0.4. With _time 0 the loop never runs and the button is ready at once.
                SkillImage.fillAmount = 1f / _time * (Time.time - startTime);
                yield return null;
            }
            SkillImage.fillAmount = 1;
            SkillButton.interactable = _isSelecteble = true;
        }

        private Sequence _sequence;
    }
}
