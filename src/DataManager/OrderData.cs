/*
 * Declares OrderData, a class with no members or behaviour.
 */
using ChaojiZhiz.EntityManager;
using System.Xml.Serialization;

namespace ChaojiZhiz.DataManager
{
    public class OrderData
    {
    }
}
