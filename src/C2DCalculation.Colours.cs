/*
 * Assigns each region a colour index per layer so that regions with matching material properties
 * share a colour, and runs Cleanup on disposal.
 */
using System;
using Microsoft.Win32;



namespace PMNumDataPrep
{
	/// <summary>
	/// Summary description for C2DCalculation.
	/// </summary>
	public partial class C2DCalculation : IDisposable
	{
		public void AssignColoursToRegionsByMaterial()
		{
		   int i,j,k,iColour;
		   REGIONAL_MATERIAL_PROPS P2 = null;
			
			int iMaxColourNum = 50;


			// Regions are indexed from zero, so with 3 areal and 2 radial regions the loops cover
			// indices 0 to 3.
			int lRegionCount = (PMData.ReservoirAreal.iNumRegions + PMData.ResGeometry.iNumRadialRegions)-1;
			int lColourCount = iMaxColourNum;

			for(k=0;k<lRegionCount;k++)
			{
				// Setting -1 marks every region unassigned on every layer; the scan below relies
				// on this marker.
				for(i=0;i<puConstants.MAX_NUMBER_OF_LAYER;i++)
					PMData.ReservoirAreal.Regions[k].iColourIndex[i] = -1;
			}

			
				for(i=0;i<puConstants.MAX_NUMBER_OF_LAYER;i++)
				{
					j =0;
					iColour = -1;
					while(j<lRegionCount)
					{
						while((j<lRegionCount)&&(PMData.ReservoirAreal.Regions[j].iColourIndex[i] != -1))
							j++;
						if(j == lRegionCount)
							break;
						
					iColour++;
					// Colours cycle from 0 to 49, so the 51st distinct material reuses 0.
					iColour = iColour%lColourCount;

					
						PMData.ReservoirAreal.Regions[j].iColourIndex[i] = iColour;
					   // Inactive regions get 50, which lies outside the cycled range.
					   if(PMData.MaterialProperties.Regional[i,j].bActive ==false)
							   PMData.ReservoirAreal.Regions[j].iColourIndex[i] = 50;
                    
						
					P2 = PMData.MaterialProperties.Regional[i,j];
					
					for(k=(j+1);k<lRegionCount;k++)
					{
						// Only later regions that are still unassigned take this colour, so
						// earlier groupings are kept.
						if(bCompareMaterialProps(P2,PMData.MaterialProperties.Regional[i,k]) == true)
							if(PMData.ReservoirAreal.Regions[k].iColourIndex[i]== -1 )
							{
								PMData.ReservoirAreal.Regions[k].iColourIndex[i] = iColour;
								if(PMData.MaterialProperties.Regional[i,k].bActive ==false)
									PMData.ReservoirAreal.Regions[k].iColourIndex[i] = 50;
							}
                    }
					j++;
				}
			  }

		}
		


		protected virtual void Dispose(bool disposing) 
		{ 
			// Cleanup runs only when disposing is true.
			if (disposing) 	
				Cleanup(); 
		}

		public void Dispose()
		{
			Dispose(true);
				GC.SuppressFinalize(this); 
		}
	}
}
