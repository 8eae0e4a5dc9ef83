// Stand-in for the Yandex Games SDK's save data: each field is kept in PlayerPrefs under its own name.
using UnityEngine;

namespace YG
{
    public static class YandexGame
    {
        public static SavesYG savesData = new SavesYG();
    }

    public class SavesYG
    {
        public int DificalYA => PlayerPrefs.GetInt("DificalYA");
    }
}
