/*
 * Static holder that builds one shared GameModel the first time Models is used.
 */
using UnityEngine;

public static class Models  {
  
    public static GameModel GameModel;

    static Models() {
        GameModel = new GameModel();
    }
}
