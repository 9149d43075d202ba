// Stand-in for Cinemachine: a virtual camera that holds its components, and the orbital
// transposer whose X axis speed the game sets to stop or allow orbiting.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        readonly List<object> components = new List<object>();

        public T AddCinemachineComponent<T>() where T : new()
        {
            var component = new T();
            components.Add(component);
            return component;
        }

        public T GetCinemachineComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public struct AxisState
    {
        public float m_MaxSpeed;
    }

    public class CinemachineOrbitalTransposer
    {
        public AxisState m_XAxis = new AxisState { m_MaxSpeed = 300 };
    }
}
