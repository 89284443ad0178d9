/*
 * Declares two string constants used as keys for rate-us tracking.
 */
using UnityEngine;
    public class ATMConstants : MonoBehaviour
    {
        public const string kRateusCount =  "rateUSCount";
        public const string kRateusDone = "rateusDone";
    }
