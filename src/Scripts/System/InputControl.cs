/*
 * Holds player, weapon-manager and GUI-manager references, hidden from the Inspector.
 */
using UnityEngine;

public class InputControl : MonoBehaviour
{
  [HideInInspector]
  public PlayerControl plrCtrl;
  [HideInInspector]
  public WeapManager weapMng;
  [HideInInspector]
  public GuiManager guiMng;
}
