/*
 * Holds one sound entry set in the inspector, which AudioManager finds by name and gives an
 * AudioSource in Awake.
 */
using UnityEngine;

[System.Serializable]
public class Sound {

        public string name;

		public AudioClip clip;

        [Range(0f,1f)]
        public float volumeVariance = 0.1f;

        [Range(.1f,3f)]
        public float pitch = 1f;

        [Range(0f, 1f)]
        public float pitchVariance = 0.1f;

        public bool loop = false;

        [HideInInspector]
        public AudioSource source;

}
