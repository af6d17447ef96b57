/*
 * States GameManager reports; CharSelect, Ready and Playing drive Controller and StageManager.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GS
{
    None,
    Title,
    NumPlayer,
    CharSelect,
    Ready,
    Playing,
    Fail,
    Win

}
