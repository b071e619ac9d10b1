/*
 * Holds Inspector references to lobby hero deck widgets and a hero camera manager.
 */
using UnityEngine;

public class MyUIMainLobbyHero : MyUI
{
    [SerializeField]
    private MyUIMainLobbyHeroDeck[]     _uiDecks;
    [SerializeField]
    private MyUIHeroCameraManager       _uiHeroCameraManager;
}
