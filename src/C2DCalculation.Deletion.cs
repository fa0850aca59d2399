/*
 * Deletes nodes, lines and regions from the areal reservoir geometry, and merges adjacent regions,
 * while keeping the shared node, line and region tables consistent. Regions are rings of node
 * indices in PMData.ReservoirAreal.Regions. Lines are endpoint pairs in
 * PMData.ResGeometry.ArealConfig.Lines. Node records sit in PMData.ResGeometry.Area, with boundary
 * nodes taken to fill the low indices in ring order. Removing a node follows a fixed order: its
 * references are stripped from regions and lines, later indices are renumbered, the Area list is
 * compacted, and ReinstateLines adds any missing lines for region edges. Failures show a message
 * box and return false.
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;

using PMNumDataPrep;
namespace PMNumDataPrep
{
    public partial class C2DCalculation : IDisposable
    {
        /// <summary>
        /// Merges two regions that meet along the edge between the two nodes in iSharedNodes, and
        /// writes the merged ring into iRegion3. Region1 is walked from an unshared node to the
        /// first shared node s. Region2 is then walked from just past s to the other shared node t.
        /// Region1 is resumed past t until the walk wraps to its start. Example: region1 [A,B,E,D],
        /// region2 [D,E,H,F], shared [D,E] gives s=E, t=D and the merged ring [A,B,E,H,F,D].
        /// </summary>
        bool CombineRegions(int iRegion1, int iRegion2, int iRegion3, int[] iSharedNodes)
        {
            int i;
            int[] OrderedNodes=null;
            
            int jWalk, jWalk1, jWalk2;
            // The merged ring is staged here first, so it must fit in 1010 entries, and the target
            // region's Nodes array must hold as many.
            OrderedNodes = new int[1010];
            jWalk1 = 0;
            jWalk2 = 0;
            int n1 = PMData.ReservoirAreal.Regions[iRegion1].iNumNodes;
            int s,t;
            int n2 = PMData.ReservoirAreal.Regions[iRegion2].iNumNodes;
            // Find an unshared node to start with
            while ((PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] == iSharedNodes[0])||(PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] == iSharedNodes[1])) 
            {
                // The scan wraps modulo n1, so it stops only if region1 holds at least one node
                // outside the shared pair.
                jWalk1++;
                jWalk1 = jWalk1 % n1;
            }
            bool bReturn;
            // jStart holds the node value, not its position, so the last walk can tell when it has
            // wrapped back to where the copy began.
            int jStart = PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1];
            while ((PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] != iSharedNodes[0])&&(PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] != iSharedNodes[1])) 
            {
                // Copies region1 nodes in ring order until the first shared node is met, leaving
                // jWalk1 on that node.
                OrderedNodes[jWalk2] = PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1];
                jWalk2++;
                jWalk1++;
                jWalk1 = jWalk1 % n1;
            }


            // Whichever shared node region1 reaches first becomes s and is appended. The other
            // becomes t, the point where the walk rejoins region1.
            if (PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] == iSharedNodes[0])
            {
                t = iSharedNodes[1];
                s = iSharedNodes[0];
                OrderedNodes[jWalk2] = iSharedNodes[0];
                jWalk2++;
            }
            else
            {
                t = iSharedNodes[0];
                s = iSharedNodes[1];
                OrderedNodes[jWalk2] = iSharedNodes[1];
                jWalk2++;
            }
            jWalk = 0;
            // Region2 must contain s for this search to stop. jWalk ends on s's position there.
            while (PMData.ReservoirAreal.Regions[iRegion2].Nodes[jWalk] != s)
            {
                jWalk++;
                jWalk = jWalk % n2;
            }
            // Stepping one past s stops s from being copied twice. The loop then copies region2's
            // nodes that lie strictly between s and t, which is region2's unshared side when
            // region2 runs the shared edge from t to s.
            jWalk++;
            jWalk = jWalk % n2;
            while (PMData.ReservoirAreal.Regions[iRegion2].Nodes[jWalk] != t)
            {
                OrderedNodes[jWalk2] = PMData.ReservoirAreal.Regions[iRegion2].Nodes[jWalk];
                jWalk2++;
                jWalk++;
                jWalk = jWalk % n2;
            }
            // Both branches append the same node, t, closing the detour through region2.
            if (t == iSharedNodes[0])
            {
                OrderedNodes[jWalk2] = iSharedNodes[0];
                jWalk2++;
            }
            else
            {
                OrderedNodes[jWalk2] = iSharedNodes[1];
                jWalk2++;
            }
            // Skipping two positions from s passes over s and t in region1, which holds only when
            // t directly follows s there.
            jWalk1 = (jWalk1 + 2) % n1;
            // The loop stops on returning to jStart, or on reaching s again.
            while ((PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] != s)&&(PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1] != jStart))
            {
                OrderedNodes[jWalk2] = PMData.ReservoirAreal.Regions[iRegion1].Nodes[jWalk1];
                jWalk2++;
                jWalk1++;
                jWalk1 = jWalk1 % n1;
            }
            // The target is written only after every read is done, so iRegion3 may be the same as
            // iRegion1 or iRegion2.
            PMData.ReservoirAreal.Regions[iRegion3].iNumNodes = jWalk2;
            for (i=0;i<jWalk2;i++)
            {
                PMData.ReservoirAreal.Regions[iRegion3].Nodes[i] = OrderedNodes[i];
            }
            // This overload returns true whenever it returns.
            bReturn = true;
            return bReturn;

        }

        /// <summary>
        /// Merges two regions by their common edges, found by comparing edge lists instead of being
        /// passed in. Shared edges are masked. The leftover edges of both regions are chained into
        /// one ring, starting from a free edge of region1, and the ring is written into iRegion3.
        /// Stored lines along the shared edges are then deleted. Returns false, leaving iRegion3
        /// unchanged, when no edge is shared, when both regions share every edge, or when the
        /// leftover edges do not chain.
        /// </summary>
        bool CombineRegions(int iRegion1, int iRegion2, int iRegion3)
        {
            /*
            When combining regions we should take the nodes of 
            the first region and pick the nodes in order, skipping 
            any that are shared, in tandem pick the nodes of the 
            second region and again skipping nodes that are shared.
            This clearly assumes that there are only common edges.

            1--------1
            |        |
            |        |
            1--------2--------1
            |        |        |
            |        |        |
            1--------1--------1

            Arrange the common edges in the same order in both
            arrays. Loop through the first array of nodes 
            and when we come to a common node then insert the 
            nodes of the second array... this depends if the 
            the first or second element of the common node 
            pair is the same as the common node in the 
            first array...

            A-------D-------F
            |       |       |
            |       |       |
            B-------E       H+======I
            |       |       |     |
            |       |       |     |
            C-------G-------J-----K
            */

            int i, j, n;
            bool bReturn;
            int[] iNewRegion=null;
            int[,] iPairs1=null ,iPairs2=null;
            int[,] iSharedPairs=null;
            int[,] iSharedPairsActual=null;

            int x, y, Node;

            // The chained ring is staged in this 1010-slot buffer before it is copied into
            // iRegion3.
            iNewRegion = new int[1010];

            int n1 = PMData.ReservoirAreal.Regions[iRegion1].iNumNodes;
            int n2 = PMData.ReservoirAreal.Regions[iRegion2].iNumNodes;

            // Row j of each pair table is the edge from node j to node j+1 of the region, with the
            // last row wrapping to node 0. Example for four nodes: rows (N0,N1), (N1,N2), (N2,N3),
            // (N3,N0).
            iPairs1 = new int[n1, 2];
            iPairs2 = new int[n2, 2];
            // n1+n2 rows are enough because each region1 edge is matched at most once.
            iSharedPairs = new int[n1 + n2, 2];
            iSharedPairsActual = new int[n1 + n2, 2];

            j = 0;
            for (j=0;j<n1;j++)
            {
                iPairs1[j,0] = PMData.ReservoirAreal.Regions[iRegion1].Nodes[j];
                iPairs1[j,1] = PMData.ReservoirAreal.Regions[iRegion1].Nodes[(j+1) % n1];
            }
            j = 0;
            for (j=0;j<n2;j++)
            {
                iPairs2[j,0] = PMData.ReservoirAreal.Regions[iRegion2].Nodes[j];
                iPairs2[j,1] = PMData.ReservoirAreal.Regions[iRegion2].Nodes[(j+1) % n2];
            }

            n=0;
            int j1, j11, j2, j22;
            // Edges match in either direction. The break stops each region1 edge from pairing with
            // more than one region2 edge. Row positions go to iSharedPairs for masking, and the
            // node values go to iSharedPairsActual for the line removal at the end.
            for (j1=0;j1<n1;j1++)
            {
                j11 = iPairs1[j1,0];
                j22 = iPairs1[j1,1];
                for (j2=0;j2<n2;j2++)
                {
                    int j111 = iPairs2[j2,0];
                    int j222 = iPairs2[j2,1];
                    if(((j11 == j111)&&(j22 == j222))||
                        ((j11 == j222)&&(j22 == j111)))
                    {
                        iSharedPairs[n,0] = j1;
                        iSharedPairs[n,1] = j2;

                        iSharedPairsActual[n,0] = j11;
                        iSharedPairsActual[n,1] = j22;

                        n++;
                        break;
                    }
                }

            }

            // Check whether there are any common edges...
            // Yes there are
            if (n > 0)
            {
                // Quit if the two regions share all of their edges...
                if(n == n1)
                {
                    // When only region1 is fully shared, the merge carries on, and the
                    // starting-edge search below finds no free edge and reports it.
                    if (n == n2)
                    {
                        bReturn = false;
                        return bReturn;
                    }
                }

                // Mask the used edges...
                j1=0;
                // -1 marks an edge as used in both pair tables, so node indices must be
                // non-negative for the marker to be unambiguous.
                for (j1=0;j1<n;j1++)
                {
                    x = iSharedPairs[j1,0];
                    y = iSharedPairs[j1,1];
                    iPairs1[x,0] = -1;
                    iPairs1[x,1] = -1;
                    
                    iPairs2[y,0] = -1;
                    iPairs2[y,1] = -1;
                }

                // Find a starting edge
                j1=0;
                for (j1=0;j1<n1;j1++)
                {
                    if(iPairs1[j1,0] != -1)
                    {
                        break;
                    }
                }
                // j1 reaching n1 means every region1 edge was masked as shared.
                if(j1 == n1)
                {
                    System.Windows.Forms.MessageBox.Show("No edges left in first region...");
                    bReturn = false;
                    return bReturn;
                }

                // The chain is seeded with both ends of the first free region1 edge, and that edge
                // is consumed.
                i = 0;
                iNewRegion[i] = iPairs1[j1,0];
                iPairs1[j1,0] = -1;
                i++;
                iNewRegion[i] = iPairs1[j1,1];
                iPairs1[j1,1] = -1;
                i++;

                // Copy the un-used edges of the first region until
                // we return to the first node
                while (i < ((n1+n2)-(n*2)))
                {
                    // The leftover n1+n2-2n edges form one closed ring with as many nodes as
                    // edges. Example: two 4-node squares sharing one edge give 4+4-2 = 6 nodes.
                    // After the two seed nodes, four more are added using five of the six edges,
                    // and the sixth edge, which closes back to the start, is never taken.
                    x = -1;
                    Node = iNewRegion[i-1];
                    // An edge at Node is accepted at either endpoint, so edges can be walked
                    // against their stored direction. The far end is taken and the edge is masked,
                    // so no edge is used twice.
                    for (j1=0;j1<n1;j1++)
                    {
                        if(iPairs1[j1,1] == Node)
                        {
                            x = iPairs1[j1,0];
                            iPairs1[j1,0] = -1;
                            iPairs1[j1,1] = -1;
                            break;
                        }
                        if(iPairs1[j1,0] == Node)
                        {
                            x = iPairs1[j1,1];
                            iPairs1[j1,0] = -1;
                            iPairs1[j1,1] = -1;
                            break;
                        }
                    }

                    // Region2 is searched only when region1 has no free edge at Node, which is
                    // where the chain crosses at a shared node.
                    if(x == -1)
                    {
                        for (j1=0;j1<n2;j1++)
                        {
                            if(iPairs2[j1,1] == Node)
                            {
                                x = iPairs2[j1,0];
                                iPairs2[j1,0] = -1;
                                iPairs2[j1,1] = -1;
                                break;
                            }
                            if(iPairs2[j1,0] == Node)
                            {
                                x = iPairs2[j1,1];
                                iPairs2[j1,0] = -1;
                                iPairs2[j1,1] = -1;
                                break;
                            }
                        }
                    }
                    // No free edge continues from Node, so the leftovers do not form one ring. The
                    // error is reported before iRegion3 or any line is touched.
                    if(x == -1)
                    {
                        System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_19"),RTData.resManager.GetString("ST_GENERAL_STRING4"),MessageBoxButtons.OK,MessageBoxIcon.Error);
                        bReturn = false;
                        return bReturn;
                    }

                    iNewRegion[i] = x;
                    i++;
                }
                // The loop leaves only at the target count or through a return, so this test fails
                // only when the target is below the two seed nodes.
                if(i != ((n1+n2)-(n*2)))
                {
                    System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_20"),RTData.resManager.GetString("ST_GENERAL_STRING4"),MessageBoxButtons.OK,MessageBoxIcon.Error);                    
                    bReturn = false;
                    return bReturn;
                }
                PMData.ReservoirAreal.Regions[iRegion3].iNumNodes = i;
                j=0;
                for(j=0;j<i;j++)
                {
                    PMData.ReservoirAreal.Regions[iRegion3].Nodes[j] = iNewRegion[j];
                }
                j=0;
                // The shared edges are now inside the merged region, so their stored lines are
                // deleted in either orientation.
                for(j=0;j<n;j++)
                {
                    RemoveLines(iSharedPairsActual[j,0],iSharedPairsActual[j,1]);
                }
                bReturn = true;
                return bReturn; 
                
            }
            // No common edge was found. Nothing was changed.
            bReturn = false;
            return bReturn;

        }

        /// <summary>
        /// Deletes a region by moving every later region one slot down. Only the id, node count and
        /// node list are moved. Moved regions get the id slot + iNumRadialRegions, and regions
        /// before the deleted one keep their ids. Example: deleting slot 2 of 5 with 3 radial
        /// regions puts old regions 3 and 4 into slots 2 and 3 with ids 5 and 6.
        /// </summary>
        void RemoveRegion(int iDeletedRegion)
        {
            int i;
            for (i = iDeletedRegion;i< (PMData.ReservoirAreal.iNumRegions -1);i++)
            {
                // Why are the regions renumbered... this cannot be done...
                // Renumbering them may not affect anything much...
                PMData.ReservoirAreal.Regions[i].id = i + PMData.ResGeometry.iNumRadialRegions ;
                PMData.ReservoirAreal.Regions[i].iNumNodes = PMData.ReservoirAreal.Regions[i+1].iNumNodes;
                int j = 0;
                for(j = 0;j<PMData.ReservoirAreal.Regions[i].iNumNodes;j++)
                {
                    PMData.ReservoirAreal.Regions[i].Nodes[j] = PMData.ReservoirAreal.Regions[i+1].Nodes[j];
                }

            }
            // The old last slot keeps its copy but now falls outside the count.
            PMData.ReservoirAreal.iNumRegions--;
        }

        /// <summary>
        /// Compacts the Area list over the removed node. Node numbers held in regions and lines are
        /// not changed here. The callers in this document run UpdateRegions and UpdateLines first.
        /// </summary>
        void RemoveNodeFromAreaList(int iRemoveNode)
        {
            // The internal count must be checked before the shift, while the slot still holds the
            // removed node.
            if (PMData.ResGeometry.Area[iRemoveNode].iType == puConstants.INTERNAL_NODE)
            {
                PMData.ResGeometry.iNumInternalNodes--;
            }
            int i;
            for(i = iRemoveNode;i<PMData.ResGeometry.iNumNodes-1;i++)
            {
                PMData.ResGeometry.Area[i] = PMData.ResGeometry.Area[i+1];
                // Moved entries get id = slot + 1. Example: removing node 2 gives the entry that
                // moves into slot 2 the id 3.
                PMData.ResGeometry.Area[i].id = i + 1;
            }
            PMData.ResGeometry.iNumNodes--;

        }

        /// <summary>
        /// Drops every occurrence of the node from every region and keeps the order of the
        /// remaining nodes. Other node numbers are not renumbered. NodeList is reused for each
        /// region and caps a region at 1010 nodes.
        /// </summary>
        void RemoveNodeFromRegions(int iRemoveNode)
        {
            int RegionCount,NodeCount;
            int NewNodeCount;
            int[] NodeList=null;

            NodeList = new int[1010];
            RegionCount = 0;

            for (RegionCount = 0;RegionCount<PMData.ReservoirAreal.iNumRegions;RegionCount++)
            {
                NewNodeCount = 0;
                for(NodeCount = 0;NodeCount<PMData.ReservoirAreal.Regions[RegionCount].iNumNodes;NodeCount++)
                {
                    if(PMData.ReservoirAreal.Regions[RegionCount].Nodes[NodeCount] != iRemoveNode)
                    {
                        NodeList[NewNodeCount] = PMData.ReservoirAreal.Regions[RegionCount].Nodes[NodeCount];
                        NewNodeCount++;
                    }
                }
                // Every region is rewritten, including those that never held the node; they keep
                // the same contents.
                PMData.ReservoirAreal.Regions[RegionCount].iNumNodes = NewNodeCount;
                for(NodeCount = 0;NodeCount<PMData.ReservoirAreal.Regions[RegionCount].iNumNodes;NodeCount++)
                {
                    PMData.ReservoirAreal.Regions[RegionCount].Nodes[NodeCount] = NodeList[NodeCount];
                }
            }
        }

        // To attempt to remove any implicitly included nodes on rectangular areal regions
        void RemoveExtraNodes()
        {
            // Scans region by region for nodes to drop. A boundary node is dropped when it and its
            // two ring neighbours in the region pass bCheckForStraightLine. An internal node is
            // kept with three or more lines, or with exactly two lines that fail that check, and
            // is dropped otherwise. After each removal the scan restarts from the first region,
            // because all later node indices have shifted.
            int j, n;
            int[] iNode=null;
            bool bKeepNode;
            iNode = new int[2];
            
            bKeepNode = false;

            n = 0;
            while (n < PMData.ReservoirAreal.iNumRegions)
            {
                int i;
                // Number of edges to check
                for (i = 0; i < PMData.ReservoirAreal.Regions[n].iNumNodes; i++)
                {
                    // Each node starts as kept, so the value left after the inner loop tells
                    // whether anything was removed.
                    bKeepNode = true;
                    int iNodeA = PMData.ReservoirAreal.Regions[n].Nodes[i];
                    // Is this node along the boundary
                    if (PMData.ResGeometry.Area[iNodeA].iType == puConstants.BOUNDARY_NODE)
                    {
                        // one before
                        j = i - 1;
                        // Neighbours wrap around the ring. Example: for position 0 in a 5-node
                        // region, the previous position is 4 and the next is 1.
                        if (j < 0)
                        {
                            j = PMData.ReservoirAreal.Regions[n].iNumNodes - 1;
                        }
                        iNode[0] = PMData.ReservoirAreal.Regions[n].Nodes[j];
                        j = (i + 1) % PMData.ReservoirAreal.Regions[n].iNumNodes;
                        iNode[1] = PMData.ReservoirAreal.Regions[n].Nodes[j];
                        if (bCheckForStraightLine(iNode[0], iNodeA, iNode[1]))
                        {
                            bKeepNode = false;
                        }
                    }
                    else
                    {
                        // Internal nodes default to removal. The far ends of the first two lines
                        // met are recorded, and iCount keeps counting past two so that junctions
                        // with three or more lines are kept.
                        bKeepNode = false;
                        // check whether it has only two lines...
                        int iCount = 0;
                        int k = 0;
                        int iPt1, iPt2, l;

                        for (l = 0; l < PMData.ResGeometry.ArealConfig.iNoLines; l++)
                        {
                            iPt1 = PMData.ResGeometry.ArealConfig.Lines[l].pt1;
                            iPt2 = PMData.ResGeometry.ArealConfig.Lines[l].pt2;
                            if (iPt1 == iNodeA)
                            {
                                if (k < 2)
                                {
                                    iNode[k] = iPt2;
                                    k++;
                                }
                                iCount++;
                            }
                            else if (iPt2 == iNodeA)
                            {
                                if (k < 2)
                                {
                                    iNode[k] = iPt1;
                                    k++;
                                }
                                iCount++;
                            }
                        }
                        if (iCount == 2)
                        {
                            if (!bCheckForStraightLine(iNode[0], iNodeA, iNode[1]))
                            {
                                bKeepNode = true;
                            }
                        }
                        else if (iCount >= 3)
                        {
                            bKeepNode = true;
                        }

                    }

                    if (!bKeepNode)
                    {

                        // The region references go first, then the node's lines, then renumbering
                        // of regions and lines, then compaction of Area. ReinstateLines then adds
                        // lines for any region edge, such as the one now bridging the gap, that
                        // has no line. The break abandons this region because its positions have
                        // changed.
                        RemoveNodeFromRegions(iNodeA);

                        RemoveLines(iNodeA);
                        UpdateRegions(iNodeA);
                        UpdateLines(iNodeA);
                        RemoveNodeFromAreaList(iNodeA);


                        ReinstateLines();
                        break;

                    }
                    else
                    {
                        continue;
                    }
                }
                // A removal restarts the pass from region 0. The outer loop advances only when a
                // region passes with nothing removed, so it ends after a full pass that removes no
                // node.
                if (!bKeepNode)
                {
                    n = 0;
                }
                else
                {
                    n++;
                }
            }
            return;
        }

        /// <summary>
        /// Removes internal nodes attached to fewer than two lines. Unlike RemoveExtraNodes,
        /// straightness is not tested, and boundary nodes are always kept.
        /// </summary>
        void RemoveExtraNodesV2()
        {
            int i;
            int z;
            int n;
            bool bKeepNode;

            for (n = 0; n < PMData.ResGeometry.iNumNodes; n++)
            {
                bKeepNode = true;
                if (PMData.ResGeometry.Area[n].iType != puConstants.BOUNDARY_NODE)
                {
                    bKeepNode = false;
                    z = 0;
                    i = 0;
                    // Counting stops at two, since only "at least two lines" matters.
                    while ((i < PMData.ResGeometry.ArealConfig.iNoLines) && (z < 2))
                    {
                        int iPt1, iPt2;
                        iPt1 = PMData.ResGeometry.ArealConfig.Lines[i].pt1;
                        iPt2 = PMData.ResGeometry.ArealConfig.Lines[i].pt2;
                        if ((iPt1 == n) || (iPt2 == n))
                        {
                            z++;
                        }
                        i++;
                    }
                    // z equal to 2 means two or more lines touch the node, so it is kept.
                    if (z == 2)
                    {
                        continue;
                    }
                }
                if (!bKeepNode)
                {
                    // Same removal order as in RemoveExtraNodes. After it, the next node occupies
                    // slot n, which is why n is stepped back.
                    RemoveNodeFromRegions(n);

                    RemoveLines(n);
                    UpdateRegions(n);
                    UpdateLines(n);
                    RemoveNodeFromAreaList(n);


                    ReinstateLines();
                    // Ensure that we check the node we are at again. 
                    // Don't do want to miss 2 successive internal nodes randomly...
                    n --; continue;
                }
            }
            return;
        }

        void RemoveDetachedNodes()
        {
            // Removes every node, boundary or internal, that no region refers to, together with
            // its lines. RemoveNodeFromRegions is not needed because no region holds it. Stepping
            // n back rechecks the node that slides into the freed slot.
            int i, n, z;
            bool bRemove;
            for (n = 0; n < PMData.ResGeometry.iNumNodes; n++)
            {
                bRemove = true;
                // Keep the node if any region still refers to it
                for (i = 0; i < PMData.ReservoirAreal.iNumRegions && bRemove; i++)
                {
                    for (z = 0; z < PMData.ReservoirAreal.Regions[i].iNumNodes && bRemove; z++)
                    {
                        if (PMData.ReservoirAreal.Regions[i].Nodes[z] == n)
                        {
                            bRemove = false;
                        }
                    }
                }
                if (bRemove)
                {
                    RemoveLines(n);
                    UpdateRegions(n);
                    UpdateLines(n);
                    RemoveNodeFromAreaList(n);
                    // the next node has moved into this slot: check it too
                    n--;
                }
            }
            return;
        }

        void RemoveLines(int pt1, int pt2)
        {
            // Removes every line joining pt1 and pt2, in either orientation, by shifting later
            // lines down. The scan restarts from the first line after each removal, so duplicates
            // go too. Example: [(1,2),(3,4),(2,1)] with 1 and 2 leaves [(3,4)].
            int i, j;
            i = 0;
            while (i < PMData.ResGeometry.ArealConfig.iNoLines)
            {
                if (((PMData.ResGeometry.ArealConfig.Lines[i].pt1 == pt1) && (PMData.ResGeometry.ArealConfig.Lines[i].pt2 == pt2)) ||
                    ((PMData.ResGeometry.ArealConfig.Lines[i].pt2 == pt1) && (PMData.ResGeometry.ArealConfig.Lines[i].pt1 == pt2)))
                {

                    for (j = i; j < (PMData.ResGeometry.ArealConfig.iNoLines - 1); j++)
                    {
                        PMData.ResGeometry.ArealConfig.Lines[j] = PMData.ResGeometry.ArealConfig.Lines[j + 1];
                    }
                    // The vacated last slot has its control-point count set to 0.
                    PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines - 1].iNumControlPoints = 0;
                    PMData.ResGeometry.ArealConfig.iNoLines--;
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
        }

        void RemoveLines(int iRemoveNode)
        {
            // Same as the two-point overload, but removes every line with the node at either end.
            // Node numbers are not changed.
            int i, j;
            i = 0;
            while (i < PMData.ResGeometry.ArealConfig.iNoLines)
            {
                if ((PMData.ResGeometry.ArealConfig.Lines[i].pt1 == iRemoveNode) ||
                    (PMData.ResGeometry.ArealConfig.Lines[i].pt2 == iRemoveNode))
                {
                    for (j = i; j < (PMData.ResGeometry.ArealConfig.iNoLines - 1); j++)
                    {
                        PMData.ResGeometry.ArealConfig.Lines[j] = PMData.ResGeometry.ArealConfig.Lines[j + 1];
                    }
                    PMData.ResGeometry.ArealConfig.Lines[PMData.ResGeometry.ArealConfig.iNoLines - 1].iNumControlPoints = 0;
                    PMData.ResGeometry.ArealConfig.iNoLines--;
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
        }

        bool DeleteInternalNode(int iNode)
        {
            // Joins the two lines that meet at an internal node into one line and removes the
            // node. The node must touch exactly two lines. When both far ends lie on the boundary,
            // they must not be boundary neighbours, and each boundary arc between them must
            // contain a node for which bCheckForStraightLine returns false. The node is then cut
            // from up to two regions, and UpDateStructuresDeleteNode renumbers everything.
            int[] iLine;

            int i;
            int n;
            bool bReturn;
            int l,m;
            int iLineCount = 0;

            string szError=null;

            iLine = null;
            szError = "Error";

            iLine = new int[2];

            // Find the lines that refer to this node
            for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
            {
                if ((PMData.ResGeometry.ArealConfig.Lines[i].pt1 == iNode) || (PMData.ResGeometry.ArealConfig.Lines[i].pt2 == iNode))
                {
                    // A third line is rejected before anything has been changed.
                    if (iLineCount == 2)
                    {
                        System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_15"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bReturn = false;
                        return bReturn;
                    }
                    else
                    {
                        iLine[iLineCount] = i;
                        iLineCount++;
                    }
                }
            }
            if (iLineCount < 2)
            {
                // No line and only one line give different messages. Both leave the data
                // untouched.
                System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString(iLineCount == 0 ? "ST_PANMESH_RES_ERR_16" : "ST_PANMESH_RES_ERR_18"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bReturn = false;
                return bReturn;
            }

            // Set the ends of the remaining line...
            int iEndOne, iEndTwo;
            // First find the other ends of the lines
            if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt1)
            {
                // The far ends are the endpoints of each line other than iNode. Example: lines
                // (3,9) and (9,5) with node 9 give iEndOne 3 and iEndTwo 5.
                iEndOne = PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt2;
                if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1)
                {
                    iEndTwo = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt2;
                }
                else
                {
                    iEndTwo = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1;
                }
            }
            else
            {
                iEndOne = PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt1;
                if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1)
                {
                    iEndTwo = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt2;
                }
                else
                {
                    iEndTwo = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1;
                }
            }

            int iBoundaryNodes;
            int iTest;
            int j;
            // This is the index of the last boundary node, which relies on boundary nodes
            // occupying indices 0 to B-1 in ring order.
            iBoundaryNodes = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes - 1;
            if ((PMData.ResGeometry.Area[iEndOne].iType == puConstants.BOUNDARY_NODE) && (PMData.ResGeometry.Area[iEndTwo].iType == puConstants.BOUNDARY_NODE))
            {
                iTest = Math.Abs((iEndOne - iEndTwo));
                // Neighbours include the wrap. With 8 boundary nodes, 0 and 7 differ by 7, the
                // last boundary index, and count as adjacent.
                if ((Math.Abs(iEndOne - iEndTwo) == 1) ||
                    (Math.Abs(iEndOne - iEndTwo) == iBoundaryNodes))
                {
                    // Return as the two nodes are next to each other
                    System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_18"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bReturn = false;
                    return bReturn;
                }
                // Do the nodes bound their own angle of the boundary
                j = (iEndOne + 1) % (PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes);
                bool bAngle = true;
                int iPrev, iNext;
                while (j != iEndTwo)
                {
                    iPrev = j - 1;
                    if(iPrev < 0)
                    {
                        iPrev = PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes -1;
                    }
                    iNext = (j+1) % (PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes);
                    if(!bCheckForStraightLine(iPrev,j,iNext))
                    {
                        bAngle = false;
                    }
                    j = iNext;
                }
                if(bAngle)
                {
                    System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_18"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bReturn = false;
                    return bReturn;
                }
                bAngle = true;
                // Walks the other arc backwards. Example with 8 boundary nodes and ends 2 and 5:
                // nodes 1, 0, 7 and 6 are tested, wrapping from 0 to 7.
                j = iEndOne - 1;
                if (j < 0)
                {
                    j = (PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes) - 1;
                }

                while (j != iEndTwo)
                {
                    iPrev = (j+1) % (PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes);
                    iNext = j - 1;
                    if(iNext < 0)
                    {
                        iNext = (PMData.ResGeometry.iNumNodes - PMData.ResGeometry.iNumInternalNodes) - 1;
                    }
                    if(!bCheckForStraightLine(iPrev,j,iNext))
                    {
                        bAngle = false;
                    }
                    j = iNext;
                }
                if(bAngle)
                {
                    System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_18"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bReturn = false;
                    return bReturn;
                }
                
            }


            if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt1)
            {
                if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1)
                {
                    PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt1 = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt2;
                }
                else
                {
                    PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt1 = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1;
                }
            }
            else if (iNode == PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1)
            {
                PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt2 = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt2;
            }
            else
            {
                PMData.ResGeometry.ArealConfig.Lines[iLine[0]].pt2 = PMData.ResGeometry.ArealConfig.Lines[iLine[1]].pt1;
            }

            for (i = iLine[1]; i < PMData.ResGeometry.ArealConfig.iNoLines - 1; i++)
            {
                PMData.ResGeometry.ArealConfig.Lines[i] = PMData.ResGeometry.ArealConfig.Lines[i + 1];
            }
            PMData.ResGeometry.ArealConfig.iNoLines--;

            n = 0;
            int iFound;
            iFound=0;
            // The search ends once two regions have given up the node. In each region only its
            // first occurrence is removed.
            while ((n < PMData.ReservoirAreal.iNumRegions)&&(iFound < 2))
            {
                int iCount;
                iCount = PMData.ReservoirAreal.Regions[n].iNumNodes;
                m = 0;
                for (m = 0; m < iCount; m++)
                {
                    if (PMData.ReservoirAreal.Regions[n].Nodes[m] == iNode)
                    {
                        iFound++;
                        l = m;
                        // Delete the node from the region
                        for (l = m; l < (iCount - 1); l++)
                        {
                            PMData.ReservoirAreal.Regions[n].Nodes[l] = PMData.ReservoirAreal.Regions[n].Nodes[l + 1];
                        }
                        PMData.ReservoirAreal.Regions[n].iNumNodes--;
                        break;
                    }
                }
                n++;
            }

            // Runs after the node is gone from regions and lines. Later indices move down one, and
            // the internal and total counts drop.
            UpDateStructuresDeleteNode(iNode,true);
            bReturn = true;
            return bReturn;
        }

        // Assumes that the node is on the boundary
        bool DeleteBoundaryNode(int iNode)
        {
            // Removes a boundary node from the one region that holds it, then renumbers. The node
            // must appear in exactly one region. No line is deleted here; lines touching the node
            // only have their endpoints renumbered.
            int m, k;
            int iFound;
            int iStartPos;
            bool bReturn;
            string szError = null;

            szError = "Error";

            iFound = -1;
            iStartPos = 0;

            // The count checked here includes internal nodes as well as boundary nodes.
            if (PMData.ResGeometry.iNumNodes == 3)
            {
                System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_17"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bReturn = false;
                return bReturn;
            }

            // Find the region and the node which uses it
            for (k = 0; k < PMData.ReservoirAreal.iNumRegions; k++)
            {
                int iCount;
                iCount = PMData.ReservoirAreal.Regions[k].iNumNodes;
                for (m = 0; m < iCount; m++)
                {
                    // The break stops at the first hit within a region, but the scan continues
                    // over the later regions, so a second region holding the node is caught before
                    // anything changes.
                    if (iNode == PMData.ReservoirAreal.Regions[k].Nodes[m])
                    {
                        if (iFound != -1)
                        {
                            System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_13"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            bReturn = false;
                            return bReturn;
                        }
                        iFound = k;
                        iStartPos = m;
                        break;
                    }
                }

            }

            // Not found in any region: a message is shown, false is returned and nothing is
            // changed.
            if (iFound == -1)
            {
                System.Windows.Forms.MessageBox.Show(RTData.resManager.GetString("ST_PANMESH_RES_ERR_14"), szError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bReturn = false;
            }
            else
            {

                int iCount;
                // We have found the spot to remove the node.
                iCount = PMData.ReservoirAreal.Regions[iFound].iNumNodes;
                // Shifts the later nodes of the region down over the node's position.
                for (m = iStartPos; m < (iCount - 1); m++)
                {
                    PMData.ReservoirAreal.Regions[iFound].Nodes[m] = PMData.ReservoirAreal.Regions[iFound].Nodes[m + 1];
                }
                PMData.ReservoirAreal.Regions[iFound].iNumNodes--;

                UpDateStructuresDeleteNode(iNode,false);
                bReturn = true;
            }
            return bReturn;

        }


        void UpDateStructuresDeleteNode(int iNode, bool bInternal)
        {
            // Renumbers the data after node iNode is removed. Every region and line reference
            // above iNode drops by one, and Area is compacted. References equal to iNode are left
            // as they are, so callers must strip them first. Example: deleting node 4 turns a
            // reference to 7 into 6, and the entry from slot 5 moves into slot 4 with its id
            // reduced by one.
            int i, j;
            // Correct the rest of the nodes in the regions
            for (i = 0; i < PMData.ReservoirAreal.iNumRegions; i++)
            {
                int iCount;
                iCount = PMData.ReservoirAreal.Regions[i].iNumNodes;
                for (j = 0; j < iCount; j++)
                {
                    if (PMData.ReservoirAreal.Regions[i].Nodes[j] > iNode)
                    {
                        PMData.ReservoirAreal.Regions[i].Nodes[j]--;
                    }
                }
            }
            // Correct the rest of the nodes in the lines
            for (i = 0; i < PMData.ResGeometry.ArealConfig.iNoLines; i++)
            {
                if (PMData.ResGeometry.ArealConfig.Lines[i].pt1 > iNode)
                {
                    PMData.ResGeometry.ArealConfig.Lines[i].pt1--;
                }
                if (PMData.ResGeometry.ArealConfig.Lines[i].pt2 > iNode)
                {
                    PMData.ResGeometry.ArealConfig.Lines[i].pt2--;
                }
            }

            // Remove the node from the list
            for (i = iNode; i < PMData.ResGeometry.iNumNodes - 1; i++)
            {
                PMData.ResGeometry.Area[i] = PMData.ResGeometry.Area[i + 1];
                // Ids are decremented instead of being recomputed from the slot, so they keep
                // whatever offset they had.
                PMData.ResGeometry.Area[i].id--;
            }

            if (bInternal)
            {
                PMData.ResGeometry.iNumInternalNodes--;
            }
            PMData.ResGeometry.iNumNodes--;
        }

        // To ensure that there are lines between all the internal nodes
        void ReinstateLines()
        {
            // Adds a line for every region edge that has none, except edges between neighbouring
            // boundary nodes, which are left without a stored line. Each missing edge gets fresh
            // two-element arrays: the node pair, and a line slot set to -1, -1, both passed to
            // bAddNewLines.
            int i, j;
            int n, m, k;
            int[] iTempLine;
            int[] iNodes;
            bool bFound;
            int x;

            iTempLine = null;
            iNodes = null;

            x = 0;
            // x, the number of boundary nodes, is needed to recognise wrap-around neighbours on
            // the boundary ring.
            for (i = 0; i < PMData.ResGeometry.iNumNodes; i++)
            {
                if (PMData.ResGeometry.Area[i].iType == puConstants.BOUNDARY_NODE)
                {
                    x++;
                }
            }

            for (k = 0; k < PMData.ReservoirAreal.iNumRegions; k++)
            {
                int iCount;
                iCount = PMData.ReservoirAreal.Regions[k].iNumNodes;
                for (i = 0; i < iCount; i++)
                {
                    n = PMData.ReservoirAreal.Regions[k].Nodes[i];
                    m = PMData.ReservoirAreal.Regions[k].Nodes[(i + 1) % iCount];
                    // Example with 6 boundary nodes: 2 and 3 are neighbours, and so are 0 and 5,
                    // whose difference equals x-1.
                    if ((PMData.ResGeometry.Area[n].iType == puConstants.BOUNDARY_NODE) &&
                        (PMData.ResGeometry.Area[m].iType == puConstants.BOUNDARY_NODE) &&
                        ((Math.Abs(n - m) == 1) || (Math.Abs(n - m) == x - 1)))
                    {
                        continue;
                    }
                    bFound = false;
                    // The search stops at the first line joining n and m in either orientation.
                    for (j = 0; j < PMData.ResGeometry.ArealConfig.iNoLines && !bFound; j++)
                    {
                        int iPt1, iPt2;
                        iPt1 = PMData.ResGeometry.ArealConfig.Lines[j].pt1;
                        iPt2 = PMData.ResGeometry.ArealConfig.Lines[j].pt2;
                        if ((iPt1 == n && iPt2 == m) || (iPt1 == m && iPt2 == n))
                        {
                            bFound = true;
                        }
                    }
                    if (!bFound)
                    {
                        iTempLine = null;
                        iTempLine = new int[2];
                        iTempLine[0] = -1;
                        iTempLine[1] = -1;

                        iNodes = null;
                        iNodes = new int[2];
                        iNodes[0] = n;
                        iNodes[1] = m;
                        bAddNewLines(iTempLine, iNodes);
                    }
                    continue;
                }
            }
        }

	}
}
