/*
 * Shows a row of 38 TopHupeBuble bars that pulse to the game audio. Start and Stop switch every
 * bar alive or dead and register or remove Sound with FrameCreator. On a loud spectrum peak, Sound
 * has SetMainBubles spike a few bars, and WaveCalc spreads a shrinking rise to their neighbours.
 */
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Windows.FunBarWindow
{
    public class TopHupeBublesWindow : WindowBase
    {
        private GameObject _buble;

        /// <summary>
        /// The array size matches quantity, so the two must change together.
        /// </summary>
        private TopHupeBuble[] _bublesList = new TopHupeBuble[38];

        private int space = 50;
        private int quantity = 38;
        private bool _isActive;
        private float _heigthKoef = 1.5f;

        public TopHupeBublesWindow()
        {

        }

        /// <summary>
        /// Clones the Buble template 38 times, 50 apart, so the bars sit at x = 0 to 1850; the
        /// template itself is then hidden.
        /// </summary>
        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            var winGo = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/FunBarWindow/TopFunContainer"));
            var thisPanel = winGo.GetComponent<UIPanel>();
            Init(thisPanel, windowtid);
            thisPanel.alpha = 1;
            SetPosition(new Vector2(-925, -525));
            _buble = GOManager.GetChildByName(DragContent.gameObject, "Buble");
            for (int i = 0; i < quantity; i++)
            {
                // Height coefficient per index: (1.05 − 0.05i)^3 up to index 19 and (0.047i −
                // 0.8)^3 after it. This gives about 1.16 at i = 0, 0.001 at 19, 0.003 at 20 and
                // 0.83 at 37, so bars are tall at the edges and nearly flat in the middle.
                float f = i > 19 ? Mathf.Pow((float)(0.047f * i - 0.8), 3) : Mathf.Pow((float)(-0.05f * i + 1.05), 3);
                var topBuble = new TopHupeBuble(NGUITools.AddChild(DragContent.gameObject, _buble), f);
                topBuble.SetPositionX(i * space);
                _bublesList[i] = topBuble;
            }
            _buble.SetActive(false);
            // Forcing _isActive to true lets the Stop call pass its guard and actually reset and
            // hide every bar.
            _isActive = true;
            Stop();
            return this;
        }

        public void Start()
        {
            if(_isActive)
            {
                return;
            }
            _isActive = true;
            _bublesList.ToList().ForEach(e => 
            {
                e.SetAlive(true);
            });
            FrameCreator.AddNormal(Sound);
        }

        public void Stop()
        {
            if (!_isActive)
            {
                return;
            }
            _isActive = false;
            _bublesList.ToList().ForEach(e =>
            {
                e.SetAlive(false);
            });
            FrameCreator.RemoveNormal(Sound);
        }

        private void Sound()
        {
            var samples = new float[64];
            // Takes the peak of 64 spectrum bins from channel 0; above 0.15 it spikes 3 to 5 bars.
            AudioListener.GetSpectrumData(samples, 0, FFTWindow.Rectangular);
            float summ = 0;
            for (int i = 0; i < samples.Length; i++)
            {
                if (samples[i] > summ)
                {
                    summ = samples[i];
                }
            }
            if (summ > 0.15f)
            {
                SetMainBubles(UnityEngine.Random.Range(3, 6));
            }
        }

        private void SetMainBubles(int count)
        {
            // Splits the row into count sectors and picks one bar inside each. With 4 sectors of
            // 9, the second sector picks an index from 10 to 17.
            int countSector = (int)Math.Floor((float)quantity / (float)count);
            for (int i = 0; i < count; i++)
            {
                var n = UnityEngine.Random.Range(i * countSector + 1, (i + 1) * countSector);
                var m = _bublesList[n];
                m.ChangeHeigth(UnityEngine.Random.Range(200, 300));
                WaveCalc(n);
            }
        }

        /// <summary>
        /// Raises the neighbours on each side by the spiked bar's Height / (1.5 k), with k starting
        /// at 2 and growing with distance. From a height of 250 they gain 83, 55, 41 and so on,
        /// stopping when the gain falls below 1 or the row ends. Each rise goes through
        /// ChangeHeigth, so it is capped per bar and skipped for bars that are not alive.
        /// </summary>
        private void WaveCalc(int id)
        {
            if (id > 0)
            {
                int k2 = 2;
                for (int i = id - 1; i >= 0; i--)
                {
                    int k1 = (int)(_bublesList[id].Height / (k2 * _heigthKoef));
                    if(k1 < 1)
                    {
                        break;
                    }
                    k2++;
                    _bublesList[i].ChangeHeigth(_bublesList[i].Height + k1);
                }
            }
            if (id < quantity)
            {
                int k2 = 2;
                for (int i = id + 1; i < quantity; i++)
                {
                    int k1 = (int)(_bublesList[id].Height / (k2 * _heigthKoef));
                    if (k1 < 1)
                    {
                        break;
                    }
                    k2++;
                    _bublesList[i].ChangeHeigth(_bublesList[i].Height + k1);
                }
            }
        }
    }
}
