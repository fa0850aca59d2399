/*
 * Main-form helpers that derive an effective permeability per sub-layer and well region, copy a
 * principal direction across regions, save and restore batch settings through Module1, leave the
 * 3D elevation view, and record mouse state for the 3D viewer. InitialiseMenu reads PMData, RTData
 * and objC2DCalculation to set menu items' Enabled and Checked states. ShowHelp opens the help
 * form modally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
	public partial class CFrmMain : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Combines directional permeabilities as sqrt(kz * sqrt(kx²cos²φ + ky²sin²φ)), where φ is
		/// the well azimuth plus (90 minus the region's principal direction). With azimuth 0 and
		/// principal direction 90, φ is 0, so the inner root is kx; kx=100, kz=4 gives 20.
		/// </summary>
		double CalculateKBar(int iSubLayer, int iWellRegion)
		{
			double dY, dX, dZ, dXph, dAnglek, dK;
			dX = PMData.MaterialProperties.Regional[iSubLayer, iWellRegion].dXPerm;
			dY = PMData.MaterialProperties.Regional[iSubLayer, iWellRegion].dYPerm;
			dZ = PMData.MaterialProperties.Regional[iSubLayer, iWellRegion].dZPerm;
			dXph = PMData.WellConfig.dAzimuth + (90 - PMData.MaterialProperties.Regional[iSubLayer, iWellRegion].dXPrincipalDir);
			// Converts degrees to radians (π/180).
			dXph = dXph * 0.017453292519943295;
			dAnglek = Math.Sqrt(((dX * dX) * Math.Cos(dXph) * Math.Cos(dXph) + (dY * dY) * Math.Sin(dXph) * Math.Sin(dXph)));
			dK = Math.Sqrt(dZ * dAnglek);
			return dK;
		}
		
		void SaveRestoreBatchSetting(int iAction)
		{
			
			// Any value other than ACTION_SAVE restores, so a restore before any save copies
			// whatever Module1 already holds.
			if(iAction == (int)RDPConstants.ACTION_SAVE)
			{
				Module1.bSavedBatchMode=RTData.bBatchMode;
				Module1.iSavedBatchNum=RTData.iBatchNum;
			}
			else
			{	
				RTData.bBatchMode=Module1.bSavedBatchMode;
				RTData.iBatchNum=Module1.iSavedBatchNum;
			}
		}
		
		void SwitchTo2D()
		{
			// Does nothing unless the elevation view is active.
			if(RTData.bElevation)
			{
				RTData.bElevation=false;
				Switch2DControls();
				btn3D.Text = "3D";
				// Swaps visibility of the first two controls in the viewer's great-grandparent
				// container before the viewer is hidden and detached from ReservoirPanel.
				PM3DViewer.Parent.Parent.Parent.Controls[0].Visible=false;
                PM3DViewer.Parent.Parent.Parent.Controls[1].Visible = true;			
				PM3DViewer.Hide();
				PM3DViewer.Refresh();
				ReservoirPanel.Controls.Remove(PM3DViewer);
			}
		}
		
		private void CopyPrincipalAxis(int iSubLayer, double dPrincipalX)
		{
			int iWellRegion;
					
			// The bound is inclusive, so radial plus areal minus one regions are set; 3 radial and
			// 2 areal regions set indices 0 to 3.
			for (iWellRegion = 0; iWellRegion <= (PMData.ResGeometry.iNumRadialRegions + PMData.ReservoirAreal.iNumRegions - 2); iWellRegion++)
			{
    			PMData.MaterialProperties.Regional[iSubLayer, iWellRegion].dXPrincipalDir = dPrincipalX;
			}
		}
		
		void Toggle3DFlags(int iButton, bool bState)
		{
			// A press is recorded only while the left mouse button is down; a release always
			// clears the flag and resets the button to -1.
			if(bState==true)
			{
				if(Control.MouseButtons == MouseButtons.Left)
				{
					PM3DViewer.bEvent = true;
					PM3DViewer.iButtonClicked = iButton;
				}
			}
			else
			{
				PM3DViewer.bEvent = false;
				PM3DViewer.iButtonClicked = -1;
			}
		}
		
		void InitialiseMenu()
		{
			if(PMData.ResGeometry.bDrawn)
			{
				transparentToolStripMenuItem.Enabled=true;
				opaqueToolStripMenuItem.Enabled=true;
                hiddenLinesRemovedToolStripMenuItem.Enabled = true;
                hIddenLinesShownToolStripMenuItem.Enabled = true;
			}
			else
			{
				transparentToolStripMenuItem.Enabled=false;
				opaqueToolStripMenuItem.Enabled=false;
                hiddenLinesRemovedToolStripMenuItem.Enabled = false;
                hIddenLinesShownToolStripMenuItem.Enabled = false;
			}
			
			if(RTData.bElevation)
			{
				planToolStripMenuItem.Enabled=true;
			}
			else
			{
				planToolStripMenuItem.Enabled=false;
			}
			
			// Both map items start disabled and stay so unless a map has been ported.
			noShowToolStripMenuItem.Enabled=false;
			showToolStripMenuItem.Enabled=false;
			
			if(RTData.bMapPorted)
			{
				if(RTData.bUsingMap)
				{
					if(!RTData.bShowMap)
					{
						showToolStripMenuItem.Enabled=true;
						noShowToolStripMenuItem.Enabled=false;
					}
					else
					{
						noShowToolStripMenuItem.Enabled=true;
						showToolStripMenuItem.Enabled=false;
					}
				}
				else
				{
					noShowToolStripMenuItem.Enabled=false;
					showToolStripMenuItem.Enabled=true;
				}
			}
			
			if(PMData.ResGeometry.bDrawn)
			{
				boundaryDialogToolStripMenuItem.Enabled=true;
			}
			else
			{
				boundaryDialogToolStripMenuItem.Enabled=false;
			}
			
			if(((PMData.ReservoirAreal.iNumRegions > 1) && !(RTData.bUsingInternalRegions)))
			{
				removeRegionsToolStripMenuItem.Enabled=true;
			}
			else
			{
				removeRegionsToolStripMenuItem.Enabled=false;
			}
			
			if((PMData.ReservoirAreal.iNumRegions > 1))
			{
				internalNoFlowBoundariesToolStripMenuItem.Enabled=true;
			}
			else
			{
				internalNoFlowBoundariesToolStripMenuItem.Enabled=false;
			}
			
			if((!RTData.bShowRegionColours && !RTData.bShowColoursByMaterial))
			{
   				offToolStripMenuItem.Checked=true;
   			}
			else
			{
				offToolStripMenuItem.Checked=false;
			}
			
			if((RTData.bShowRegionColours && !RTData.bShowColoursByMaterial))
			{
				byRegionIndexToolStripMenuItem.Checked=true;
			}
			else
			{
				byRegionIndexToolStripMenuItem.Checked=false;
			}
			
			if(RTData.bShowColoursByMaterial)
			{
				byMaterialPropertiesToolStripMenuItem.Checked=true;
			}
			else
			{
				byMaterialPropertiesToolStripMenuItem.Checked=false;
			}

            if (objC2DCalculation.bShowRegionKey)
			{
				hideKeyToolStripMenuItem.Checked=false;
				showKeyToolStripMenuItem.Checked=true;
			}
			else
			{
				hideKeyToolStripMenuItem.Checked=true;
				showKeyToolStripMenuItem.Checked=false;
			}
			
			// Comes after the map block so that the elevation view disables both map items
			// whatever the map state.
			if(RTData.bElevation)
			{
				noShowToolStripMenuItem.Enabled=false;
				showToolStripMenuItem.Enabled=false;
			}

			if(RTData.iDrawingMode == (int)SgTkCxModeConstants.SgTkCxCOMPLMENT)
			{
				blendToolStripMenuItem.Checked=true;
				overwriteToolStripMenuItem.Checked=false;
			}
			else
			{
				blendToolStripMenuItem.Checked=false;
				overwriteToolStripMenuItem.Checked=true;
			}
			
			// Any pen colour other than red checks the white item.
			if(RTData.cPenColor == Color.Red)
			{
				whiteToolStripMenuItem.Checked=false;
				redToolStripMenuItem.Checked=true;
			}
			else
			{
				whiteToolStripMenuItem.Checked=true;
				redToolStripMenuItem.Checked=false;
			}
			
			// Closing needs at least three nodes on a reservoir not yet drawn, while saving a
			// template needs a drawn one with at least three nodes.
			if(!(PMData.ResGeometry.bDrawn) && (PMData.ResGeometry.iNumNodes > 2))
			{ 
			    closeReservoirToolStripMenuItem.Enabled=true;
			}           
            else
            {
			    closeReservoirToolStripMenuItem.Enabled=false;
            }
			
			if(PMData.ResGeometry.iNumNodes > 0)
			{
				clearReservoirToolStripMenuItem.Enabled=true;
			}
			else
			{
				clearReservoirToolStripMenuItem.Enabled=false;
			}
			
			if(PMData.ResGeometry.bDrawn && (PMData.ResGeometry.iNumNodes > 2))
			{ 
				saveTemplateFileToolStripMenuItem.Enabled=true;
			}           
            else
            {
			    saveTemplateFileToolStripMenuItem.Enabled=false;
            }
		}
		
		private void ShowHelp(string strHelpPath)
		{
			CFrmHelp hlp=new CFrmHelp();
		
			hlp.SetHelpFilePath(strHelpPath);
			// Blocks until the help form closes, then disposes it.
			hlp.ShowDialog();
			hlp.Dispose();
		}

    }
}
