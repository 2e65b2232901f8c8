/*
 * Keeps a static stack of close actions so the back button first closes the most recently opened
 * panel. Push registers an action, Pop runs the latest, and RemoveAction drops one that is no
 * longer needed; with the stack empty, Pop hides the banner and moves back a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BackButtonManager
{
    static Stack<Action> panelQueue = new Stack<Action>();

    public static void Push(Action closingFunction)
    {
        panelQueue.Push(closingFunction);
    }

    public static void RemoveAction(Action closingFunction)
    {
        if (panelQueue.Contains(closingFunction))
        {
            // Removes the latest push of closingFunction and keeps the others in their order.
            List<Action> actions = new List<Action>(panelQueue);
            actions.Remove(closingFunction);
            // The list holds the stack top first and the Stack constructor pushes in list order,
            // so reversing restores the order: pushes A, B, C give [C, B, A]; removing B and
            // reversing gives [A, C], and C is on top again.
            actions.Reverse();
            panelQueue = new Stack<Action>(actions);
        }
    }

    public static void Pop()
    {
        if (panelQueue.Count > 0)
        {
            Action act = panelQueue.Pop();
            // A null entry is popped and dropped without running anything.
            if (act != null)
            {
                act();
            }
        }
        else
        {
        	//	Hide Ad
            AdManager.instance.HideBanner();

            // With no panel open, Level Select goes to Main Menu only when the level manager
            // allows it, and other scenes return to Level Select only in the OTHER game state.
            if (Application.loadedLevelName == "Level Select")
            {
                if (LevelSelectManager.level.canGoBack)
                    Application.LoadLevel("Main Menu");
            }
            else if (Application.loadedLevelName != "Level Select" && Application.loadedLevelName != "MainMenu")
            {
                if (GameManager.gameManager != null && GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
                    Application.LoadLevel("Level Select");
            }
        }
       
    }

    public static int GetQueueCount()
    {
        return panelQueue.Count;
    }

}
