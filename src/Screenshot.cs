/*
 * Declares an empty MonoBehaviour component with no fields or behaviour of its own.
 */
using CodenamePanda.Api;
using UnityEngine;
using UnityEngine.UI;

public class Screenshot : MonoBehaviour
{
}
