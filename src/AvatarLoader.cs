/*
 * Loads eight avatar layers: image i gets the sprite at Resources path Avatars/i/ followed by the
 * id's i-th character.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AvatarLoader
{
    public static void LoadAvatar(string id, Image[] images) {
        for(int i = 0; i < 8; i++) {
            images[i].sprite = Resources.Load<Sprite>(string.Format("Avatars/{0}/{1}", i, id[i]));
        }
    }
}
