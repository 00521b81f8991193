/*
 * PricePayoneQ wraps a List of pricePayOneQModel entries; the other three classes are empty.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.NapTieu
{
    public class PriceList
    {
    }

    public class PricePayoneQ
    {
        public List<pricePayOneQModel> List;
    }

    public class pricePayOneQModel
    {
    }

    public class MethodPayoneQ
    {
    }
}
