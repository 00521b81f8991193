/*
 * Supplies a fixed table of tournament brackets, built by parsing an embedded JSON literal with
 * Json.NET. Each bracket is keyed by a long and holds a Min/Max range and a list of rate strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class TournamentConfig
    {

        /// <summary>
        /// Lower bound of the bracket; across keys 1 to 23 the ranges run contiguously without
        /// overlap, from 1–1 up to 191–200.
        /// </summary>
        public int Min;
        public int Max;
        /// <summary>
        /// Kept as strings, so callers must parse each entry to a number before using it; the list
        /// length differs from bracket to bracket.
        /// </summary>
        public List<string> RatePrizes;

        public TournamentConfig()
        {
            
        }
        

        /// <summary>
        /// Parses the literal on every call and returns a new dictionary each time, so one caller's
        /// changes never reach another caller.
        /// </summary>
        public static Dictionary<long, TournamentConfig> GetTourConfigs()
        {
            // Json.NET accepts the single-quoted names and strings used here. Key 1 holds a single
            // '0'. Keys 2 to 9 hold five rates each, and from key 10 the list grows by one per
            // key, reaching 19 entries at key 23. For example, a value of 15 falls in key 5
            // (11–20), whose rates 0.55+0.19+0.1+0.06+0 sum to 0.9; keys 4 and 10 also sum to 0.9.
            return JsonConvert.DeserializeObject<Dictionary<long, TournamentConfig>>(@"
            {'1': { 'Min': 1, 'Max': 1, 'RatePrizes': ['0'] }, 
            '2': { 'Min': 2, 'Max': 2, 'RatePrizes': ['0.9','0','0','0','0'] }, 
            '3': { 'Min': 3, 'Max': 6, 'RatePrizes': ['0.7','0.2','0','0','0'] }, 
            '4': { 'Min': 7, 'Max': 10, 'RatePrizes': ['0.6','0.2','0.1','0','0'] }, 
            '5': { 'Min': 11, 'Max': 20, 'RatePrizes': ['0.55','0.19','0.1','0.06','0'] }, 
            '6': { 'Min': 21, 'Max': 30, 'RatePrizes': ['0.55','0.19','0.1','0.06','0'] }, 
            '7': { 'Min': 31, 'Max': 40, 'RatePrizes': ['0.55','0.19','0.1','0.06','0'] }, 
            '8': { 'Min': 41, 'Max': 50, 'RatePrizes': ['0.55','0.19','0.1','0.06','0'] }, 
            '9': { 'Min': 51, 'Max': 60, 'RatePrizes': ['0.54','0.19','0.1','0.06','0.01'] }, 
            '10': { 'Min': 61, 'Max': 70, 'RatePrizes': ['0.535','0.19','0.1','0.06','0.01','0.005'] }, 
            '11': { 'Min': 71, 'Max': 80, 'RatePrizes': ['0.53','0.19','0.1','0.06','0.01','0.006','0.004'] }, 
            '12': { 'Min': 81, 'Max': 90, 'RatePrizes': ['0.525','0.19','0.1','0.06','0.01','0.006','0.005','0.004'] }, 
            '13': { 'Min': 91, 'Max': 100, 'RatePrizes': ['0.52','0.19','0.1','0.06','0.01','0.007','0.006','0.004','0.003'] }, 
            '14': { 'Min': 101, 'Max': 110, 'RatePrizes': ['0.515','0.18','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.005'] }, 
            '15': { 'Min': 111, 'Max': 120, 'RatePrizes': ['0.511','0.18','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.005','0.004'] }, 
            '16': { 'Min': 121, 'Max': 130, 'RatePrizes': ['0.508','0.179','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.0045','0.003'] }, 
            '17': { 'Min': 131, 'Max': 140, 'RatePrizes': ['0.506','0.179','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.0045','0.003','0.002'] }, 
            '18': { 'Min': 141, 'Max': 150, 'RatePrizes': ['0.503','0.178','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.0045','0.004','0.003','0.002'] }, 
            '19': { 'Min': 151, 'Max': 160, 'RatePrizes': ['0.5','0.178','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.0045','0.004','0.0035','0.0025','0.002'] }, 
            '20': { 'Min': 161, 'Max': 170, 'RatePrizes': ['0.498','0.177','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.005','0.004','0.0035','0.003','0.0025','0.0015'] }, 
            '21': { 'Min': 171, 'Max': 180, 'RatePrizes': ['0.495','0.177','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.005','0.0045','0.004','0.003','0.0025','0.002','0.0015'] }, 
            '22': { 'Min': 181, 'Max': 190, 'RatePrizes': ['0.494','0.177','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.005','0.0045','0.004','0.003','0.0025','0.002','0.0015','0.001'] }, 
            '23': { 'Min': 191, 'Max': 200, 'RatePrizes': ['0.492','0.177','0.1','0.06','0.01','0.009','0.008','0.007','0.006','0.0055','0.005','0.0045','0.004','0.003','0.0027','0.002','0.0018','0.0015','0.001'] }, 
            }");
        }
    }
}
