/*
 * Suits valued thirteen apart but declared out of order: CO is 39, RO 26.
 */
using UnityEngine;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public enum Suite 
    {
    
	    BICH = 0,
        TEP = 13,
        CO = 39,
        RO = 26
    }
}
