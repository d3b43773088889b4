// Stand-ins for the renderer's image effects on the player's camera. The game only turns them on
// and off; there is no renderer here, so they do nothing else.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
public class CameraMotionBlur : MonoBehaviour { }
public class Crease : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class Bloom : MonoBehaviour { }
