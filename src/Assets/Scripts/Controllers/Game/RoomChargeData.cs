/*
 * Tracks one room's energy through use and daily ticks. DecreaseEnergy drains the energy until the
 * room overheats, and ProcessDay counts the overheat days until the room is restored to the full
 * energy set in its RoomData.
 */
using System;
using Assets.Scripts.Core;
using static Assets.Scripts.Item.ItemTemplate;
using Assets.Scripts.Windows;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    [Serializable]
    public class RoomChargeData
    {
        public int  Id;
        public float CurrentEnergy;
        public int CurrentRecharge;
        public int CurrentOverHeat;
        public int RechargesLeft;
        public bool IsOverheat;

        public void DecreaseEnergy()
        {
            if (IsOverheat)
            {
                return;
            }
            CurrentEnergy -= 1;
            // Reaching zero clamps the energy and clears both counters, so the overheat period
            // starts counting from zero.
            if (CurrentEnergy <= 0)
            {
                CurrentEnergy = 0;
                CurrentRecharge = 0;
                CurrentOverHeat = 0;
                IsOverheat = true;
            }
        }

        public void ProcessDay(RoomData roomData)
        {
            if (IsOverheat)
            {
                CurrentOverHeat += 1;
                // With energy_overheat_speed 3, the third ProcessDay after overheating ends the
                // overheat and refills CurrentEnergy to energy_max.
                if (CurrentOverHeat >= roomData.energy_overheat_speed)
                {
                    IsOverheat = false;
                    CurrentOverHeat = 0;
                    RechargesLeft = 0;
                    CurrentEnergy = roomData.energy_max;
                }
            }
            else
            {
                RechargesLeft += 1;
            }
        }
    }
}
