/*
 * Declares an empty class that has no fields, methods or behavior.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // IDictionary & Dictionary

public class FacebookController {

}
