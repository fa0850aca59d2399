/*
 * Holds one copy of a reservoir model as four sub-structures: areal regions, mesh geometry, well
 * configuration and material properties. The two filled constructors and op_Assign create fresh
 * sub-objects and fill them through each sub-structure's own op_Assign, so the shape holds its own
 * instances rather than the source's. CopyModelTo copies the same four parts back into a
 * PMResData. The parameterless constructor leaves all four null, and ValidModel reports false
 * until op_Assign fills them.
 */
using System;

namespace PMNumDataPrep
{
    public class RESERVOIR_SHAPE
    {
        /* Areal regions for permeability & porosity */
        public RESERVOIR_AREAL_REGIONS ReservoirAreal;
        /* The aquifer/reservoir mesh */
        public PANMESH_GEOMETRY ResGeometry;
        /* Well auto-gridding parameters */
        public WELL_CONFIG WellConfig;
        /* Material properties (porosity, permeability & saturation) & local grid refinement */
        public MATERIAL_PROPERTIES MaterialProperties;

        /// <summary>
        /// otherPMResData must be non-null, because its four fields are read directly.
        /// </summary>
        public RESERVOIR_SHAPE(PMResData otherPMResData)
        {
            ReservoirAreal = new RESERVOIR_AREAL_REGIONS();
            ResGeometry = new PANMESH_GEOMETRY();
            WellConfig = new WELL_CONFIG();
            MaterialProperties = new MATERIAL_PROPERTIES();

            ReservoirAreal.op_Assign(otherPMResData.ReservoirAreal);
            ResGeometry.op_Assign(otherPMResData.ResGeometry);
            WellConfig.op_Assign(otherPMResData.WellConfig);
            MaterialProperties.op_Assign(otherPMResData.MaterialProperties);
        }

        public RESERVOIR_SHAPE(RESERVOIR_AREAL_REGIONS otherReservoirAreal, PANMESH_GEOMETRY otherResGeometry,
                                WELL_CONFIG otherWellConfig, MATERIAL_PROPERTIES otherMaterialProperties)
        {
            ReservoirAreal = new RESERVOIR_AREAL_REGIONS();
            ResGeometry = new PANMESH_GEOMETRY();
            WellConfig = new WELL_CONFIG();
            MaterialProperties = new MATERIAL_PROPERTIES();

            ReservoirAreal.op_Assign(otherReservoirAreal);
            ResGeometry.op_Assign(otherResGeometry);
            WellConfig.op_Assign(otherWellConfig);
            MaterialProperties.op_Assign(otherMaterialProperties);
        }

        /// <summary>
        /// An empty shape; ValidModel returns false for it until op_Assign is called.
        /// </summary>
        public RESERVOIR_SHAPE()
        {
            ReservoirAreal = null;
            ResGeometry = null;
            WellConfig = null;
            MaterialProperties = null;
        }

        /// <summary>
        /// Also works on an empty shape: existing parts are disposed, new ones created and then
        /// filled from otherReservoirShape; it returns this, so calls can be chained.
        /// </summary>
        public RESERVOIR_SHAPE op_Assign(RESERVOIR_SHAPE otherReservoirShape)
        {
            /* Destroy old points arrays if necessary and zero all the pointers */
            if (ReservoirAreal != null)
            {
                ((IDisposable)ReservoirAreal).Dispose();
            }
            ReservoirAreal = new RESERVOIR_AREAL_REGIONS();

            /* Destroy old points arrays if necessary and zero all the pointers */
            if (ResGeometry != null)
            {
                ((IDisposable)ResGeometry).Dispose();
            }
            ResGeometry = new PANMESH_GEOMETRY();

            /* Destroy old points arrays if necessary and zero all the pointers */
            if (WellConfig != null)
            {
                ((IDisposable)WellConfig).Dispose();
            }
            WellConfig = new WELL_CONFIG();

            /* Destroy old points arrays if necessary and zero all the pointers */
            if (MaterialProperties != null)
            {
                ((IDisposable)MaterialProperties).Dispose();
            }
            MaterialProperties = new MATERIAL_PROPERTIES();

            /* Assign the data values to the pre initialised sub structures */
            ReservoirAreal.op_Assign(otherReservoirShape.ReservoirAreal);
            ResGeometry.op_Assign(otherReservoirShape.ResGeometry);
            WellConfig.op_Assign(otherReservoirShape.WellConfig);
            MaterialProperties.op_Assign(otherReservoirShape.MaterialProperties);

            return this;
        }

        /// <summary>
        /// Copies nothing and returns false when the target is null or this shape has a null part;
        /// the target's four parts must already exist, since they receive the copies through their
        /// op_Assign.
        /// </summary>
        public bool CopyModelTo(PMResData otherPMResData)
        {
            var Result = true;
            // The do/while(false) block lets each failed check break out to the single return.
            do
            {
                if (otherPMResData == null)
                {
                    Result = false;
                    break;
                }

                if (!this.ValidModel())
                {
                    Result = false;
                    break;
                }

                otherPMResData.ReservoirAreal.op_Assign(ReservoirAreal);
                otherPMResData.ResGeometry.op_Assign(ResGeometry);
                otherPMResData.WellConfig.op_Assign(WellConfig);
                otherPMResData.MaterialProperties.op_Assign(MaterialProperties);

                Result = true;
            } while (false);
            return Result;
        }

        /// <summary>
        /// True only when all four parts are non-null; their contents are not examined.
        /// </summary>
        public bool ValidModel()
        {
            bool Result;
            do
            {
                if (ReservoirAreal == null)
                {
                    Result = false;
                    break;
                }
                if (ResGeometry == null)
                {
                    Result = false;
                    break;
                }
                if (WellConfig == null)
                {
                    Result = false;
                    break;
                }
                if (MaterialProperties == null)
                {
                    Result = false;
                    break;
                }

                Result = true;

            } while (false);
            return Result;
        }
    }
}
