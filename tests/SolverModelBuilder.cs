using System;
using System.Threading;
using INMotion2010;

namespace INMotion2010Tests
{
    /// <summary>
    /// Builds solver models with the calls, values and layouts of the add-in's
    /// OccurrenceClass.ConvertOccurrenceToCADSMPart and ConstraintClass.ConvertConstraintToCADSMJoint
    /// (CAD lengths in cm and inertia in kg·cm² converted as they do), and runs them the way the
    /// simulation deck polls.
    /// </summary>
    internal static class SolverModelBuilder
    {
        /// <summary>Row-major 4x4 frame (cm) with origin _o, x axis toward _x and z axis _z (y = z × x).</summary>
        internal static double[] Frame(double[] _o, double[] _x, double[] _z)
        {
            double[] z = Unit(_z);
            double[] y = Unit(Cross(z, _x));
            double[] x = Cross(y, z);
            return new double[] { x[0], y[0], z[0], _o[0], x[1], y[1], z[1], _o[1], x[2], y[2], z[2], _o[2], 0, 0, 0, 1 };
        }

        /// <summary>
        /// ConvertOccurrenceToCADSMPart: part with MFf (translation cm to m), origin marker, for a
        /// grounded top-level occurrence a fixed marker and fixed joint, zero velocities and the mass
        /// marker (centre of mass in the part frame cm to m, inertia [Ixx Iyy Izz Ixy Ixz Iyz] kg·cm² to kg·m²).
        /// </summary>
        internal static CSMPart AddPart(CSMAssembly _assembly, string _name, int _index, double[] _occurrenceCm, bool _grounded,
            double _mass, double[] _comCm, double[] _inertiaKgCm2, out CSMMarker _originMarker, out CSMFixedJoint _fixedJoint)
        {
            CSMPart part = (CSMPart)_assembly.AddPart();
            part.Name = _name;
            Array partMFf = Metres(_occurrenceCm);
            part.MFf = partMFf;
            _originMarker = (CSMMarker)part.AddMarker();
            _originMarker.Name = "OriginMarker";
            _originMarker.MFf = new double[16] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
            _fixedJoint = null;
            if (_grounded)
            {
                CSMMarker fixedMarker = (CSMMarker)_assembly.AddMarker();
                fixedMarker.Name = "FixedMarker:" + _index;
                fixedMarker.MFf = partMFf;
                _fixedJoint = (CSMFixedJoint)_assembly.AddFixedJoint();
                _fixedJoint.Name = "FixedJoint:" + _index;
                _fixedJoint.MarkerI = fixedMarker.FullName();
                _fixedJoint.MarkerJ = _originMarker.FullName();
            }
            part.vOfO = new double[] { 0, 0, 0 };
            part.OmeOfO = new double[] { 0, 0, 0 };
            CSMMassMarker massMarker = (CSMMassMarker)part.AddMassMarker();
            massMarker.Name = "MassMarker";
            massMarker.rFfF = new double[3] { 0, 0, 0 };
            massMarker.Mass = _mass;
            double[] inertia = new double[6];
            for (int i = 0; i < 6; i++) inertia[i] = _inertiaKgCm2[i] * 1.0E-04;
            massMarker.IxxIyyIzzIxyIxzIyz = inertia;
            massMarker.rFfF = new double[] { _comCm[0] * 0.01, _comCm[1] * 0.01, _comCm[2] * 0.01 };
            return part;
        }

        /// <summary>
        /// GetJointMarkerCommon: a marker at a global entity frame (cm) named label:role, on the
        /// assembly for ground (_part null) or on the part in its local frame.
        /// </summary>
        internal static CSMMarker AddMarker(CSMAssembly _assembly, CSMPart _part, double[] _occurrenceCm, double[] _globalCm, string _name)
        {
            CSMMarker marker;
            double[] frame = _globalCm;
            if (_part == null)
            {
                marker = (CSMMarker)_assembly.AddMarker();
            }
            else
            {
                frame = Multiply(Invert(_occurrenceCm), _globalCm);
                marker = (CSMMarker)_part.AddMarker();
            }
            marker.Name = _name;
            marker.MFf = Metres(frame);
            return marker;
        }

        /// <summary>
        /// Starts the run and polls it as the simulation deck does; returns the number of frames
        /// and the transcript.
        /// </summary>
        internal static int Run(INMotion2010Class _engine, out string _transcript)
        {
            _engine.StartDynamic();
            _transcript = _engine.Messages();
            short frame = 1;
            bool polling = true;
            while (polling)
            {
                if (_engine.CheckFrame(frame)) frame++;
                else if (_engine.IsSimulating()) Thread.Sleep(5);
                else polling = false;
                _transcript += _engine.Messages();
            }
            return frame - 1;
        }

        /// <summary>Angle of a result pose's x axis about global z.</summary>
        internal static double AngleZ(double[] _data)
        {
            return Math.Atan2(_data[4], _data[0]);
        }

        private static double[] Metres(double[] _frameCm)
        {
            double[] m = (double[])_frameCm.Clone();
            m[3] *= 10.0 / 1000.0;
            m[7] *= 10.0 / 1000.0;
            m[11] *= 10.0 / 1000.0;
            return m;
        }

        private static double[] Invert(double[] _f)
        {
            double[] r = new double[16];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) r[4 * i + j] = _f[4 * j + i];
                r[4 * i + 3] = -(_f[i] * _f[3] + _f[4 + i] * _f[7] + _f[8 + i] * _f[11]);
            }
            r[15] = 1;
            return r;
        }

        private static double[] Multiply(double[] _a, double[] _b)
        {
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[4 * i + j] += _a[4 * i + k] * _b[4 * k + j];
            return r;
        }

        private static double[] Cross(double[] _a, double[] _b)
        {
            return new double[] { _a[1] * _b[2] - _a[2] * _b[1], _a[2] * _b[0] - _a[0] * _b[2], _a[0] * _b[1] - _a[1] * _b[0] };
        }

        private static double[] Unit(double[] _v)
        {
            double l = Math.Sqrt(_v[0] * _v[0] + _v[1] * _v[1] + _v[2] * _v[2]);
            return new double[] { _v[0] / l, _v[1] / l, _v[2] / l };
        }
    }
}
