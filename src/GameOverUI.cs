/*
 * Game-over screen that uses BaseUI's replay, home and resume handlers unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverUI : BaseUI {
}
