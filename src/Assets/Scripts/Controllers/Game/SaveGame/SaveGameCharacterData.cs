/*
 * Serializable unlock record for one playable character type. It starts locked, and OpenCharacter
 * opens it with no way to lock it again. SaveGameData keeps one record per type in its character
 * pool.
 */
using System;
using Assets.Scripts.Npc;

namespace Assets.Scripts.Controllers.Game.SaveGame
{
    [Serializable]
    public class SaveGameCharacterData
    {
        private NpcStatusData.PlayerTypeE characterType;
        private bool open;

        public SaveGameCharacterData(NpcStatusData.PlayerTypeE type)
        {
            characterType = type;
            open = false;
        }

        public void OpenCharacter()
        {
            open = true;
        }

        public NpcStatusData.PlayerTypeE CharacterType
        {
            get
            {
                return characterType;
            }
        }

        public bool IsOpen
        {
            get
            {
                return open;
            }
        }
    }
}
